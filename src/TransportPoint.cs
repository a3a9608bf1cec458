/*
 * Switches the game to the level set in levelId whenever any 2D collider enters this trigger,
 * without checking what entered.
 */
using UnityEngine;

public class TransportPoint : MonoBehaviour
{
    public int levelId;

    void Start()
    {

    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        // 极简切换
        GameManager.Instance.Switch2Level(levelId);
    }

    void Update()
    {

    }
}
