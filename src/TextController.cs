using UnityEngine;

public class TextController : MonoBehaviour
{
    public float speed = 0.2f;
    // Start is called before the first frame update
    void Start()
    {
        // Each popup tracks the player's x and drifts upward, then is destroyed after 1.2 seconds.
        transform.position = new Vector3(Player.Instance.transform.position.x, transform.position.y, transform.position.z);
        Destroy(gameObject, 1.2f);
    }

    // Update is called once per frame
    void Update()
    {
        transform.position = new Vector3(Player.Instance.transform.position.x, transform.position.y, transform.position.z);
        transform.Translate(new Vector3(0,0.1f,0) * Time.deltaTime * speed);
    }
}
