/*
 * Enemy stats and behavior: hurts the player on touching a collider named "Hurt", takes damage
 * through DecreaseHp, and once hp reaches zero destroys itself, may drop an item and grants
 * experience.
 */
using System;
using UnityEngine;

public class Enemy : MonoBehaviour
{
    public float hp = 15;
    public float moveSpeed = 0.3f;
    public float min_atk = 3; //最小攻击
    public float max_atk = 4;  //最大攻击
    public float def;//防御力
    public int exp_award = 6;
    /// <summary>
    /// Time of this enemy's last hit on the player, used for a 0.5-second cooldown.
    /// </summary>
    private float time;

    // Use this for initialization
    void Start ()
    {
        
	}

    public float getRandomAtk()
    {
        // With float arguments both ends are inclusive, so the defaults 3 and 4 can return exactly
        // 4.
        return UnityEngine.Random.Range(min_atk, max_atk);
    }

    public void DecreaseHp(float damage)
    {
        // Hp never goes below zero; overkill damage leaves exactly 0, which Update treats as
        // death.
        if ((hp - damage) > 0)
        {
            hp = hp - damage;
        }
        else
        {
            hp = 0;
        }
    }


    public float getMoveSpeed()
    {
        return moveSpeed;
    }

    private void OnTriggerEnter2D(Collider2D coll)//等级由父类中控制
    {
        if(coll.name == "Hurt")
        {
            if (!Player.Instance.isDead && Time.time - time > 0.5f)
            {
                time = Time.time;
                Player.Instance.GetComponent<Animator>().SetBool("HurtDone",false);
                Player.Instance.GetComponent<Animator>().SetTrigger("Hurt");

                //计算伤害
                float damage = getRandomAtk() - Player.Instance.def;
                if (damage < 1f)
                {//保证伤害值至少为1
                    damage = 1f;
                }
                Player.Instance.DecreaseHp(damage);
                Player.Instance.GetComponent<ShutHurt>().ShowDecreaseHp(damage);
                //弹开人物
                Player.Instance.GetComponent<Rigidbody2D>().AddForce(new Vector3((coll.transform.position.x - transform.position.x) * 300, 50, 0));
            }
        }
    }

    // Update is called once per frame
    void Update ()
    {
        if(hp <= 0)
        {
            // Destroy takes effect after this frame, so the drop and experience code below still
            // runs, and only once.
            Destroy(this.gameObject);
            // Integer Range(0, 100) returns 0 to 99, and only 1 to 19 pass the test below, a 19 in
            // 100 drop chance.
            float percent = UnityEngine.Random.Range(0, 100);
            if (percent > 0f && percent < 20f)
            {
                //生成装备
                KnapsackManager.Instance.StoreItem(UnityEngine.Random.Range(0,10),true);
            }

            Player.Instance.GetExpAward(exp_award);                    
        }
        
		
	}
}
