/*
 * Holds the player's stats and handles damage, healing, experience and level-ups, refreshing the
 * HUD through GameManager after each change. Stats are saved and loaded through ES3, one key per
 * field. Awake fills a table of exp thresholds per level. On death the player loses control and
 * the shared UIWindow offers a return to town.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// Plain data holder with the same stat fields that Player saves one key at a time.
/// </summary>
public class Save
{

    //hp
    public float current_hp;
    public float max_hp;
    //mana
    public float current_mp;
    public float max_mp;
    public float exp;
    public float min_atk;
    public float max_atk;
    public float def;
    public int level;
}

public class Player : MonoBehaviour
{
    public static Player _instance = null;

    public float exp;
    public float current_hp = 20f;
    public float max_hp = 20f;

    public float current_mp = 10f;
    public float max_mp = 10f;

    //攻击力
    public float min_atk = 3f;
    public float max_atk = 10f;
    
    //防御力
    public float def = 1f;

    public int level = 1;
    /// <summary>
    /// Exp needed to leave each level, indexed by level; 101 slots cover levels 1 to 100, and index
    /// 0 stays 0.
    /// </summary>
    public float[] level_exp_array = new float[101];
    public bool isDead = false;
    public static Player Instance
    {
        get {
            if (_instance == null)
            {

                _instance = FindObjectOfType<Player>();
                if (_instance == null)
                {
                    GameObject player = new GameObject("Player");
                    _instance = player.AddComponent<Player>();
                }

            }
            return _instance; 
        }
        
    }

    /// <summary>
    /// 产生随机攻击力
    /// </summary>
    /// <returns></returns>
    public float getRandomAtk()
    {
        return Random.Range(min_atk,max_atk);
    }

    /// <summary>
    /// 生命值下降
    /// </summary>
    /// <param name="damage"></param>
    public void DecreaseHp(float damage)
    {
        Debug.Log("hp - " + damage);
        
        // Damage equal to the remaining hp kills: with 5 hp, a hit of 5 sets hp to 0 and marks the
        // player dead.
        if(current_hp > damage)
        {
            current_hp -= damage;
        }
        else
        {
            current_hp = 0;
            isDead = true;
            //死亡


            GetComponent<Animator>().SetTrigger("Dead");
            GameManager.Instance.PutMessage("你阵亡了...");
            // Disabling PlayerController stops movement, attack, jump and the potion keys it
            // reads.
            GetComponent<PlayerController>().enabled = false;
            UIWindow.Instance.SetWindowType(UIWindow.WindowType.Tip);
            UIWindow.Instance.SetMainContent("是否返回城镇？");
            UIWindow.Instance.SetWindowTitle("提示");
            UIWindow.Instance.SetLeftButtonName("返回城镇");
            UIWindow.Instance.SetRightButtonName("让我死在这");
            // Listeners are cleared first because UIWindow is shared, so handlers from an earlier
            // death would otherwise fire too. Returning to town restores 30% of max hp and mp and
            // halves exp. For example, max_hp 20 gives 6 hp.
            UIWindow.Instance.leftButton.onClick.RemoveAllListeners();
            UIWindow.Instance.leftButton.onClick.AddListener(() => {
                current_hp = max_hp * 0.3f;
                current_mp = max_mp * 0.3f;
                exp = exp *0.5f;
                GameManager.Instance.Switch2Level(1);
            });
            UIWindow.Instance.rightButton.onClick.RemoveAllListeners();
            // Choosing to stay only closes the window, and the player remains dead.
            UIWindow.Instance.rightButton.onClick.AddListener(UIWindow.Instance.Hide);
            UIWindow.Instance.Show();
            
        }
        GameManager.Instance.UpDatePlayerUI();
    }
    /// <summary>
    /// 生命值上升
    /// </summary>
    /// <param name="life"></param>
    public void IncreaseHp(float life)
    {
        // The green popup shows only when hp was below max; otherwise a waste message is posted.
        // Either way hp is clamped to max, so with 10 of 20 hp, life 15 gives 20, not 25.
        if (current_hp < max_hp)
        {
            Instance.gameObject.GetComponent<ShutHurt>().ShowHPPlus();
        }
        else
        {
            GameManager.Instance.PutMessage("浪费了...");
        }
        if (current_hp + life <= max_hp)
        {
            current_hp += life;
        }
        else
        {
            current_hp = max_hp;
        }
        GameManager.Instance.UpDatePlayerUI();
    }

    public void IncreaseMp(float mana)
    {
        // Same rule as IncreaseHp: the popup shows only below max, then mp is clamped. With 8 of
        // 10 mp, mana 5 gives 10.
        if(current_mp < max_mp)
        {
            Instance.gameObject.GetComponent<ShutHurt>().ShowMPPlus();
        }
        else{
            GameManager.Instance.PutMessage("浪费了...");
        }
        if (current_mp + mana <= max_mp)
        {
            current_mp += mana;
        }
        else
        {
            current_mp = max_mp;
        }
        GameManager.Instance.UpDatePlayerUI();
    }

    private void Awake()
    {
        _instance = this;
        // 计算每个等级所需的经验值
        for (int i = 1; i <= 100; i++)
        {
            // The threshold is 1.1^i + i + i(i-1) + 10.2, so level 1 needs about 12.3 exp and
            // level 2 about 15.41.
            level_exp_array[i] = (Mathf.Pow(1.1f, i) + i + i*(i-1) + 10.2f);
        }
        Debug.Log(level_exp_array[1]);
    }
    // Start is called before the first frame update
    void Start()
    {

    }

    public void LoadData()
    {
        // Each key falls back to a starting value when absent, so a fresh game starts at level 1
        // with 20 hp and 10 mp.
        this.current_hp = ES3.Load("current_hp", 20f);
        this.max_hp = ES3.Load("max_hp",20f);
        this.current_mp = ES3.Load("current_mp",10f);
        this.max_mp = ES3.Load("max_mp",10f);
        this.exp = ES3.Load("exp",0f);
        this.min_atk = ES3.Load("min_atk",3f);
        this.max_atk = ES3.Load("max_atk",6f);
        this.level = ES3.Load("level",1);
        this.def = ES3.Load("def", 1f);
    }

    public void SaveData()
    {
        // Writes the same keys LoadData reads, so the key strings must match between the two
        // methods.
        ES3.Save("current_hp",this.current_hp);
        ES3.Save("max_hp", this.max_hp);
        ES3.Save("current_mp", this.current_mp);
        ES3.Save("max_mp", this.max_mp);
        ES3.Save("exp", this.exp);
        ES3.Save("min_atk", this.min_atk);
        ES3.Save("max_atk", this.max_atk);
        ES3.Save("def", this.def);
        ES3.Save("level",this.level);
    }

    public void GetExpAward(float exp_award)
    {
        Instance.gameObject.GetComponent<ShutHurt>().ShowIncreaseExp(exp_award);
        GameManager.Instance.PutMessage("获得经验值 :  "+exp_award +"  exp");
        Instance.exp += exp_award;
        // Only one level is gained per award, even if the exp covers several levels, and none past
        // level 100. The leftover exp subtracts the threshold of the level just passed.
        if (Instance.level < 100 && Instance.exp >= Instance.level_exp_array[Instance.level])
        {
            // From level 1 with 0 exp, an award of 20 meets 12.3. The level becomes 2, max_hp
            // rises from 20 to 21 and refills, and exp becomes 7.7.
            Instance.level++;
            Instance.max_hp *= 1.05f;
            Instance.current_hp = Instance.max_hp;
            Instance.max_mp *= 1.04f;
            Instance.current_mp = Instance.max_mp;
            Instance.min_atk *= 1.05f;
            Instance.max_atk *= 1.05f; Instance.def *= 1.05f;

            Instance.gameObject.GetComponent<ShutHurt>().ShowLevelUp();
            GameManager.Instance.PutMessage("你升级了!  当前等级 : " + Instance.level);
            GameManager.level_text.GetComponent<Text>().text = Instance.level.ToString();
            Instance.exp = Instance.exp - Instance.level_exp_array[Instance.level-1];

            // The previous values are recovered by dividing by 1.05 for the before-and-after
            // messages.
            GameManager.Instance.PutMessage("最小攻击: " + (Instance.min_atk / 1.05f).ToString("f2") + " -> " + (Instance.min_atk).ToString("f2"));
            GameManager.Instance.PutMessage("最大攻击: " + (Instance.max_atk / 1.05f).ToString("f2") + " -> " + (Instance.max_atk).ToString("f2"));
            GameManager.Instance.PutMessage("防御力  : " + (Instance.def / 1.05f).ToString("f2") + " -> " + (Instance.def).ToString("f2"));
        }

        GameManager.Instance.UpDatePlayerUI();
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
