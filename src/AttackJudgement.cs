using UnityEngine;

public class AttackJudgement : MonoBehaviour
{
    /// <summary>
    /// Time of the last hit, so hits come at most once every 0.5 seconds.
    /// </summary>
    private float time;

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
                time = Time.time;
                Debug.Log(coll.GetComponent<Enemy>().hp);
                // Unlike enemy attacks, this damage has no minimum of 1; it can be zero but not
                // negative, which would heal the enemy.
                float damage = Player.Instance.getRandomAtk() - coll.GetComponent<Enemy>().def;
                if (damage < 0f)
                {
                    damage = 0f;
                }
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
