using UnityEngine;

/// <summary>
/// Keeps up to max_exist_enemy_num enemies between two spawn points, topping up every making_rate
/// seconds.
/// </summary>
public class EnemyMaker : MonoBehaviour {

    public GameObject leftPoint;   //出生点
    public GameObject rightPoint;   //出生点
    private float current_time; //计时
    public int max_exist_enemy_num = 6; //最大存在数量
    public float making_rate = 5;  //刷新频率    
    public float y;


    // Use this for initialization
    void Start ()
    {
        current_time = Time.time;
        for (int i = 0; i < this.max_exist_enemy_num; i++)
        {
            // Spawns keep a 0.1 margin inside both points, so leftPoint must lie left of
            // rightPoint by more than 0.2.
            Instantiate(Resources.Load<Enemy>("Prefabs/Monster"), new Vector3(Random.Range(leftPoint.transform.position.x+0.1f, rightPoint.transform.position.x-0.1f), y, 0), new Quaternion());
        }
    }
	
	// Update is called once per frame
	void Update () {
		if (Time.time-current_time>=making_rate)
        {
            GameObject[] existed_enemy = GameObject.FindGameObjectsWithTag("Enemy");
            int existed_enemy_num = 0;//存在的敌人数量
            foreach (GameObject cur_enemy in existed_enemy)
            {
                if (cur_enemy.transform.position.x >= leftPoint.transform.position.x)
                {
                    if (cur_enemy.transform.position.x <= rightPoint.transform.position.x)
                    {
                        // An enemy counts while it stays within one unit of the spawn height y,
                        // so one that falls, lands or is knocked off it is still counted.
                        if (Mathf.Abs(cur_enemy.transform.position.y - y) < 1f)
                        {
                            existed_enemy_num++;
                        }
                    }
                }
            }
            //补齐敌人
            for (int i = 0; i < this.max_exist_enemy_num - existed_enemy_num; i++)
            {
                Instantiate(Resources.Load<Enemy>("Prefabs/Monster"), new Vector3(Random.Range(leftPoint.transform.position.x + 0.1f, rightPoint.transform.position.x - 0.1f), y, 0), new Quaternion());
            }
            current_time = Time.time;
        }
	}
}
