/*
 * Each frame moves the camera to the target's x and y, clamped so the orthographic view stays
 * inside the range object's BoxCollider2D bounds; z is kept unchanged.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    public Transform target;
    public GameObject range;
    //父类到子类
    BoxCollider2D rangeCol;
    Camera thisCamera;


    void Awake()
    {
        rangeCol = range.GetComponent<BoxCollider2D>();
        thisCamera = GetComponent<Camera>();
    }

    private void Update()
    {
        float camHeight = thisCamera.orthographicSize;
        // Half the visible width: orthographicSize is half the view height, scaled by the aspect
        // ratio; e.g. size 5 on a 1920x1080 screen gives about 8.89.
        float camWidth = camHeight * ((float)Screen.width / Screen.height);//得到屏幕宽度

        //collider2d.Bounds将包围盒延伸
        Vector3 rangeMin = rangeCol.bounds.min;
        Vector3 rangeMax = rangeCol.bounds.max;

        //Mathf.Clamp（x,min,max):xyz，如果x大于max或者x小于min，则返回max或者min
        //范围框被限制下
        //原本xyz跟随目标
        //但不能超出范围
        var x = Mathf.Clamp(target.position.x, rangeMin.x + camWidth, rangeMax.x - camWidth);
        var y = Mathf.Clamp(target.position.y, rangeMin.y + camHeight, rangeMax.y - camHeight);

        transform.position = new Vector3(x, y, transform.position.z);

    }
}
