using UnityEngine;

public class AttackJudgement : MonoBehaviour
{
    /// <summary>
    /// This is readonly and never assigned, so it stays 0 and the 0.5 second check compares against
    /// game start.
    /// </summary>
    private readonly float time;

    // Use this for initialization
    void Start ()
    {
        
	}

    private void OnTriggerEnter2D(Collider2D coll)//等级由父类中控制
    {
        Debug.Log("attacked "+coll.name);
        if (coll.CompareTag("Enemy"))
        {
            if (Time.time - time > 0.5f)
            {
                Debug.Log(coll.GetComponent<Enemy>().hp);
                // Unlike enemy attacks, this damage has no minimum of 1 and can be zero or
                // negative.
                float damage = Player.Instance.getRandomAtk() - coll.GetComponent<Enemy>().def;
                coll.GetComponent<Enemy>().DecreaseHp(damage);
                Debug.Log(coll.GetComponent<Enemy>().hp);
                // Knockback is 45% of the horizontal distance from this hitbox, pushing the enemy
                // away.
                coll.transform.Translate(new Vector3((coll.transform.position.x - transform.position.x) * 0.45f, 0, 0));
            }
        }
    }

    // Update is called once per frame
    void Update () {
		
	}
}
