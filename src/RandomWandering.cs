/*
 * Makes an enemy pace left and right. It walks toward a random x within range of where it stands,
 * turns back when it comes within 0.5 of any object tagged BackPoint, and picks a new target on
 * arrival. Speed comes from the Enemy component on the same object.
 */
using UnityEngine;

public class RandomWandering : MonoBehaviour
{
    private Vector3 targetPosition;
    private PolygonCollider2D collider;

    public float range = 2;
    private GameObject[] backPoints;
    private Enemy enemy;
    // Start is called before the first frame update
    void Start()
    {
        collider = GetComponent<PolygonCollider2D>();
        enemy = GetComponent<Enemy>();
        targetPosition = new Vector3(Random.Range(transform.position.x-range,transform.position.x + range), transform.position.y, 0);
        backPoints = GameObject.FindGameObjectsWithTag("BackPoint");
        
    }

    private void FlipX()
    {
        // Mirrors the sprite toward the target, using a negative x scale when the target lies to
        // the right.
        if(targetPosition.x > transform.position.x)
        {
            transform.localScale = new Vector3(-1, 1, 1);
        }
        else
        {
            transform.localScale = new Vector3(1, 1, 1);
        }
    }
    // Update is called once per frame
    void Update()
    {
        FlipX();
        transform.Translate((targetPosition - transform.position).normalized * Time.deltaTime * enemy.getMoveSpeed());
        foreach (GameObject backPoint in backPoints)
        {
            //如果离返回点范围内
            if(Vector3.Distance(backPoint.transform.position,transform.position) <= 0.5f)
            {
                // A back point on the left sends the target range units to the right, and the
                // reverse. At x 5 with a point at 4.7 and range 2, the new target is x 7.
                if(backPoint.transform.position.x < transform.position.x)
                {
                    targetPosition = new Vector3(transform.position.x + range, transform.position.y, 0);
                }
                else
                {
                    targetPosition = new Vector3(transform.position.x - range, transform.position.y, 0);
                }
                
            }
        }

        //如果到达目的地，创建新目的地
        if(Vector3.Distance(transform.position, targetPosition) <= 0.5f)
        {
            targetPosition = new Vector3(Random.Range( transform.position.x - range ,transform.position.x + range ), transform.position.y, 0);
        }
    }
}
