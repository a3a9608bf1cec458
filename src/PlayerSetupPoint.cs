using UnityEngine;

public class PlayerSetupPoint : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Moves the existing player to this point when the scene starts.
        Player.Instance.transform.position = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
