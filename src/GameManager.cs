/*
 * Scene controller that loads saved player and knapsack data on Awake, keeps chosen objects alive
 * across scene loads, binds HUD widgets by object name in Start and refreshes them from the Player
 * singleton. It saves both stores before switching scenes. A short delay after start, it feeds
 * each stored item id back into the knapsack once. Other scripts reach it through the static
 * Instance, and the HUD references are static fields shared by every caller.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    public static GameManager _instance = null;
    public static GameObject hp_slider;
    public static GameObject mp_slider;
    public static GameObject exp_slider;

    public static GameObject hp_text;
    public static GameObject mp_text;
    public static GameObject exp_text;
    public static GameObject level_text;
    public static GameObject log_ui;
    public GameObject[] DontDestroyObjects;
    public static GameObject back_pack;

    private float time;    //计时器
    private bool isLoaded;//仓库数据是否已经加载

    

    //单例模式
    public static GameManager Instance
    {
        get
        {
            // Lookup order: the cached instance, then any GameManager in the scene, then a new
            // object named "Player" carrying one.
            if (_instance == null)
            {
                _instance = FindObjectOfType<GameManager>();
                if (_instance == null)
                {
                    GameObject singleton = new GameObject("Player");
                    _instance = singleton.AddComponent<GameManager>();                    
                }
            }
            return _instance;
        }
    }
    private void Awake()
    {
        // Overwrites any cached instance, so the last GameManager to wake is the one Instance
        // returns.
        _instance = this;

        Player.Instance.LoadData();
        KnapsackManager.Instance.LoadItem();

        //在切换场景后不被销毁的物体
        for (int i = 0; i < DontDestroyObjects.Length; i++)
        {
            // DontDestroyOnLoad is applied to each listed object and to its direct children;
            // deeper descendants are not visited by this loop.
            DontDestroyOnLoad(DontDestroyObjects[i]);
            for (int j = 0; j < DontDestroyObjects[i].transform.childCount; j++)
            {
                DontDestroyOnLoad(DontDestroyObjects[i].transform.GetChild(j).gameObject);
            }
        }
    }
    // Use this for initialization
    void Start()
    {
        // Widgets are found by exact object name, and InitPlayerUI needs every one of them, so
        // these names must match objects in the scene.
        hp_slider = GameObject.Find("HP_Slider");
        mp_slider = GameObject.Find("MP_Slider");
        exp_slider = GameObject.Find("EXP_Slider");
        hp_text = GameObject.Find("hp_text");
        mp_text = GameObject.Find("mp_text");
        exp_text = GameObject.Find("exp_text");
        level_text = GameObject.Find("level_text");
        log_ui = GameObject.Find("LogUI");
        back_pack = GameObject.Find("GridPanel");
        Debug.Log(Player.Instance.gameObject.name);
        
        InitPlayerUI();

        time = Time.time;
    }



    private static void InitPlayerUI()
    {
        hp_slider.GetComponent<Slider>().maxValue = Player.Instance.max_hp;
        hp_slider.GetComponent<Slider>().value = Player.Instance.current_hp;
        mp_slider.GetComponent<Slider>().maxValue = Player.Instance.max_mp;
        mp_slider.GetComponent<Slider>().value = Player.Instance.current_mp;
        // The experience bar's maximum is the threshold for the current level; e.g. level 2 reads
        // level_exp_array[2].
        exp_slider.GetComponent<Slider>().maxValue = Player.Instance.level_exp_array[Player.Instance.level];
        exp_slider.GetComponent<Slider>().value = Player.Instance.exp;
        // The "f2" format gives two decimals, e.g. 37.5 and 100 show as "37.50/100.00".
        hp_text.GetComponent<Text>().text = Player.Instance.current_hp.ToString("f2") + "/" + Player.Instance.max_hp.ToString("f2");
        mp_text.GetComponent<Text>().text = Player.Instance.current_mp.ToString("f2") + "/" + Player.Instance.max_mp.ToString("f2");
        exp_text.GetComponent<Text>().text = Player.Instance.exp.ToString("f2") + "/" + Player.Instance.level_exp_array[Player.Instance.level].ToString("f2");
        level_text.GetComponent<Text>().text = Player.Instance.level.ToString();
    }

    public void UpDatePlayerUI()
    {
        InitPlayerUI();
    }

    public void UpDateUIPublic()    //不属于任何一个UI
    {
        // Same refresh as InitPlayerUI, written out in full here instead of calling it.
        hp_slider.GetComponent<Slider>().maxValue = Player.Instance.max_hp;
        hp_slider.GetComponent<Slider>().value = Player.Instance.current_hp;
        mp_slider.GetComponent<Slider>().maxValue = Player.Instance.max_mp;
        mp_slider.GetComponent<Slider>().value = Player.Instance.current_mp;
        exp_slider.GetComponent<Slider>().maxValue = Player.Instance.level_exp_array[Player.Instance.level];
        exp_slider.GetComponent<Slider>().value = Player.Instance.exp;
        hp_text.GetComponent<Text>().text = Player.Instance.current_hp.ToString("f2") + "/" + Player.Instance.max_hp.ToString("f2");
        mp_text.GetComponent<Text>().text = Player.Instance.current_mp.ToString("f2") + "/" + Player.Instance.max_mp.ToString("f2");
        exp_text.GetComponent<Text>().text = Player.Instance.exp.ToString("f2") + "/" + Player.Instance.level_exp_array[Player.Instance.level].ToString("f2");
        level_text.GetComponent<Text>().text = Player.Instance.level.ToString();
    }

    public void PutMessage(string text)
    {
        // Messages go to the InitMessage component on LogUI's child "Scroll View", which is looked
        // up on every call.
        log_ui.transform.Find("Scroll View").GetComponent<InitMessage>().AddItem(text);
    }

    public void AddEnemy()
    {
        // Integer Range(-2, 2) gives an x of -2, -1, 0 or 1; the height is fixed.
        Instantiate(Resources.Load("Prefabs/Monster"), new Vector3(UnityEngine.Random.Range(-2,2), -0.163f,0), new Quaternion());
    }

    public void Switch2Level(int levelId)
    {
        // Saving comes before LoadScene so the data loaded in the next scene's Awake is current.
        Player.Instance.SaveData();
        KnapsackManager.Instance.SaveItem();
        SceneManager.LoadScene(levelId);
    }

    public void ShowBackPack()
    {
        back_pack.GetComponent<Animator>().SetTrigger("Show");
    }

    //Debug
    public void GetNewItem()
    {
        // Debug helper: picks an id from 0 to 9, since integer Range excludes 10.
        int id = UnityEngine.Random.Range(0, 10);
        KnapsackManager.Instance.StoreItem(id, true);        
    }

    public void UpdateAllData()
    {
        UpDatePlayerUI();
    }


    // Update is called once per frame
    private void Update()
    {
        //进入游戏0.2秒后把知识背包里的数据重新存入
        if (Time.time-time>0.2f && isLoaded==false)
        {
            
            // ToArray gives a copy to loop over, so changes StoreItem makes to the list during the
            // loop don't disturb it.
            int[] datas = KnapsackManager.Instance.GetItemArray().ToArray();
            foreach (int i in datas)
            {
                Debug.Log("itemid: "+i+" , 名称: "+KnapsackManager.getItemList()[i].Name);
                KnapsackManager.Instance.StoreItem(i,false);
            }
            // Set after the pass so this block runs only once per GameManager.
            isLoaded = true;

        }
    }
}
