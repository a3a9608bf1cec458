using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Component with empty Start and Update; it has no effect yet.
/// </summary>
public class MySceneManager : MonoBehaviour
{
    // Start is called before the first frame update
    private void Start()
    {
        
    }

    // Update is called once per frame
    private void Update()
    {
        
    }
}
