/*
 * Tracks the player's red and blue potion counts, shows each count on its own Text label and on
 * the first two inventory grid slots, and applies a potion to the player when one is used. Other
 * classes reach it through Instance, and Awake replaces that reference with the scene's own copy.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemManager : MonoBehaviour
{
    private ItemManager()
    {
        hp_count = 0;
        mp_count = 0;
    }

    public static ItemManager _instance;

    public static ItemManager Instance { 
        get
        {
            // Searches the scene first and creates a new GameObject with this component only when
            // none is found, so callers get a component even in an empty scene.
            if (_instance == null)
            {
                _instance = FindObjectOfType<ItemManager>();
                if (_instance == null) {
                    GameObject gameobject = new GameObject("ItemManager");
                    _instance = gameobject.AddComponent<ItemManager>();
                }
            }
            return _instance;
        } 
    }

    public int hp_count;
    public int mp_count;
    public Text hp_text;
    public Text mp_text;

    private void Awake()
    {
        _instance = this;
    }

    public int GetHPCount() { return hp_count; }
    /// <summary>
    /// Changes only the stored count; the labels keep their old text until UpdateHP or a potion use
    /// refreshes them.
    /// </summary>
    public void SetHPCount(int count)
    {
        hp_count = count;
    }

    public int GetMPCount() { return mp_count; }
    public void SetMPCount(int count)
    {
        mp_count = count;
    }

    public void UpdateHP(int hp)
    {
        hp_count = hp;
        hp_text.text = hp_count.ToString();
    }

    public void UpdateMP(int mp)
    {
        mp_count = mp;
        mp_text.text = mp_count.ToString();
    }

    public void OnCountChanged(bool ishp)
    {
        // Potions can't be used once Player reports death. A use costs one count, copies the new
        // text into slot 0 for hp or slot 1 for mp, and restores 15 hp or 5 mp; at zero only a
        // message is posted.
        if (Player.Instance.isDead) { return; }
        if (ishp)
        {
            if (hp_count > 0)
            {
                hp_count--;
                hp_text.text = hp_count.ToString();
                GridPanel.Instance.grids[0].GetChild(0).GetChild(1).GetComponent<Text>().text = hp_text.text;
                Player.Instance.IncreaseHp(15f);
            }
            else
            {
                GameManager.Instance.PutMessage("红瓶用完了...");
            }
        }
        else
        {
            if(mp_count > 0)
            {
                mp_count--;
                mp_text.text = mp_count.ToString();
                GridPanel.Instance.grids[1].GetChild(0).GetChild(1).GetComponent<Text>().text = mp_text.text;
                Player.Instance.IncreaseMp(5f);
            }
            else
            {
                GameManager.Instance.PutMessage("蓝瓶用完了...");
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
