/*
 * Builds the fixed item catalog, puts picked-up items into inventory grid slots, saves and loads
 * owned item ids and potion counts through ES3, and drives the hover tooltip. Awake fills the
 * catalog and subscribes to the grid hover events. Start runs after Awake and needs catalog ids 4
 * and 5 to exist. Each slot is keyed in ItemModel by its GameObject name, which is how a hover on
 * that slot finds its item.
 */
using System.Text;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 存储道具数据
/// 物品加载
/// 物品存放
/// 持久化功能
/// </summary>
public class KnapsackManager : MonoBehaviour
{
    private static KnapsackManager instance;
    public Transform canvasTransform;
    private List<int> itemArray = new List<int>();     //存储当前背包中的物品ID
    /// <summary>
    /// Static and rebuilt by every Awake, so a second KnapsackManager replaces the catalog for all
    /// users of getItemList.
    /// </summary>
    private static Dictionary<int, Item> itemList; //存储道具列表
    private Dictionary<int, int> potionCountList;   //存储药水种类以及数量
    [HideInInspector]public bool isShow =false;

    public List<int> GetItemArray()
    {
        return itemArray;
    }

    public static KnapsackManager Instance
    {
        get { return instance; }
    }

    // Start is called before the first frame update
    void Start()
    {
        // Slots 0 and 1 hold the hp and mp potions; registering them in ItemModel lets their
        // tooltips resolve.
        ItemModel.StoreItem(GridPanel.Instance.grids[0].name, itemList[4]);
        ItemModel.StoreItem(GridPanel.Instance.grids[1].name, itemList[5]);
    }

    public static Dictionary<int,Item> getItemList()
    {
        return itemList;
    }

    private void Awake()
    {
        instance = this;
        //加载道具数据
        LoadData();
            // 订阅OnEnter和OnExit事件
            GridImage.OnEnter += GridImage_OnEnter;
        GridImage.OnExit += GridImage_OnExit;
    }

    public void SaveItem()
    {
        // Writes the owned ids and both potion counts under fixed ES3 keys that LoadItem reads
        // back.
        ES3.Save("itemArray",itemArray);
        ES3.Save("hp_potionCount",ItemManager.Instance.hp_count);
        ES3.Save("mp_potionCount", ItemManager.Instance.mp_count);
    }

    public void LoadItem()
    {
        // Missing keys fall back to an empty list and 10 potions each; the counts then go through
        // UpdateHP and UpdateMP so the labels and the slot 0 and 1 texts match the loaded values.
        itemArray = ES3.Load("itemArray",new List<int>());
        ItemManager.Instance.hp_count = ES3.Load("hp_potionCount", 10);
        ItemManager.Instance.mp_count = ES3.Load("mp_potionCount", 10);

        ItemManager.Instance.UpdateHP(ItemManager.Instance.hp_count);
        GridPanel.Instance.grids[0].GetChild(0).GetChild(1).GetComponent<Text>().text = ItemManager.Instance.hp_text.text;
        ItemManager.Instance.UpdateMP(ItemManager.Instance.mp_count);
        GridPanel.Instance.grids[1].GetChild(0).GetChild(1).GetComponent<Text>().text = ItemManager.Instance.mp_text.text;
    }

    /// <summary>
    /// 存储道具到格子中
    /// </summary>
    /// <param name="itemId">道具ID</param>
    public void StoreItem(int itemId,bool showInfo)
    {

        //判断背包中有没有这个道具
        if (!itemList.ContainsKey(itemId))
        {
            return;
        }
        // The empty grid is looked up before the type check, but only non-consumables use it, so a
        // potion still counts when every slot is full.
        Transform grid = GridPanel.Instance.GetEmptyGrid();
        Item item = itemList[itemId];
        if (item.ItemType.Equals("Consumable"))
        {
            // Only the two potion names change a counter; any other consumable is announced but
            // stored nowhere.
            if (item.Name.Equals("小红瓶"))
            {
                ItemManager.Instance.hp_count += 1;
                ItemManager.Instance.UpdateHP(ItemManager.Instance.hp_count);
                GridPanel.Instance.grids[0].GetChild(0).GetChild(1).GetComponent<Text>().text = (ItemManager.Instance.hp_text.text);
                
            }
            if (item.Name.Equals("小蓝瓶"))
            {
                ItemManager.Instance.mp_count += 1;
                ItemManager.Instance.UpdateMP(ItemManager.Instance.mp_count);
                GridPanel.Instance.grids[1].GetChild(0).GetChild(1).GetComponent<Text>().text = (ItemManager.Instance.mp_text.text);
            }
            if (showInfo)
            {
                GameManager.Instance.PutMessage("你获得了: "+itemList[itemId].Name);
            }

        }
        else if(grid == null)
        {
            Debug.Log("背包已满");
            GameManager.Instance.PutMessage("背包已满");
        }
        else
        {
            
            // The loaded prefab is configured first and then cloned, so the clone carries the
            // item's name and sprite; an empty Icon path falls back to the question-mark sprite.
            GameObject gameObject = Resources.Load<GameObject>("Prefabs/ItemImage");
            gameObject.GetComponent<ItemImage>().UpdateItem(item.Name);
            if (!item.Icon.Equals(string.Empty))
            {
                gameObject.GetComponent<ItemImage>().UpdateItemImage(Resources.Load<Sprite>(item.Icon));
            }
            else
            {
                gameObject.GetComponent<ItemImage>().UpdateItemImage(Resources.Load<Sprite>("UI/question_mark"));
            }
            
            GameObject newObject = Instantiate(gameObject);
            // SetParent keeps the world position, so local position and scale are reset afterwards
            // to center the icon in the slot at normal size.
            newObject.transform.SetParent(grid);

            newObject.transform.localPosition = Vector3.zero;
            newObject.transform.localScale = Vector3.one;
            // The slot's name becomes the ItemModel key used by the tooltip. itemArray, which
            // SaveItem persists, gets the id only when showInfo is true.
            ItemModel.StoreItem(grid.name, item);
            if (showInfo)
            {
                GameManager.Instance.PutMessage("你获得了: "+ item.Name);
                this.itemArray.Add(itemId);
            }

        }

    }


    private void LoadData()
    {
        // Catalog ids run 0 to 9 and each is added once; a repeated id would make Dictionary.Add
        // throw. Weapons and armor have empty icon paths, so StoreItem shows them with the
        // fallback sprite.
        itemList = new Dictionary<int, Item>();
        Weapon dagger = new Weapon(0, "破碎匕首", "俗称新手的第一把刀", 20, 10, string.Empty,2, 4);
        Weapon sheep_dao = new Weapon(1, "羊刀", "杀羊用的刀", 15, 10, string.Empty, 1, 3);
        Weapon sword = new Weapon(2, "小剑", "好像还不错", 120, 50,string.Empty, 5,8);
        Weapon long_sword = new Weapon(3, "大剑", "威力很大", 1500, 125, string.Empty, 10, 20);
        Consumable hp_potion = new Consumable(4, "小红瓶", "生命值立即回复15", 25, 11, "Item/Consumable/hp_potion", 15f, 0f);
        Consumable mp_potion = new Consumable(5, "小蓝瓶", "法力值立即回复5", 39, 19, "Item/Consumable/mp_potion", 0f, 5f);
        Armor hat = new Armor(6, "破帽子", "能挡那么一丢丢伤害", 30, 3,string.Empty,  10, 2);
        Armor armor = new Armor(7, "护肩", "上古护肩，锈迹斑斑", 100, 10, string.Empty, 40, 4);
        Armor leather = new Armor(8, "皮甲", "好像是前者遗落的", 153, 20,string.Empty, 30, 3);
        Armor leg = new Armor(9, "护腿", "预防风寒，从腿做起", 130, 15,string.Empty, 20, 1);
        itemList.Add(dagger.Id, dagger);
        itemList.Add(sheep_dao.Id, sheep_dao);
        itemList.Add(sword.Id, sword);
        itemList.Add(long_sword.Id, long_sword);
        itemList.Add(hp_potion.Id, hp_potion);
        itemList.Add(mp_potion.Id, mp_potion);
        itemList.Add(hat.Id, hat);
        itemList.Add(armor.Id, armor);
        itemList.Add(leather.Id, leather);
        itemList.Add(leg.Id, leg);
    }

    private void Update()
    {
        if (isShow)
        {
            Vector2 locationPoint;
            // Converts the mouse's screen point into the canvas's local space through the main
            // camera. This runs every frame while isShow is set, so the tooltip stays under the
            // mouse.
            RectTransformUtility.ScreenPointToLocalPointInRectangle(canvasTransform as RectTransform, Input.mousePosition, Camera.main, out locationPoint);
            ToolTip.Instance.SetLocationPosition(locationPoint);
            ToolTip.Instance.Show();
        }
    }

    // 处理OnEnter事件
    private void GridImage_OnEnter(Transform obj)
    {
        Item item = ItemModel.GetItem(obj.name);
        if (item == null)
        {
            return;
        }

        string content = GetToolTipText(item);

        //更新工具提示文本
        ToolTip.Instance.UpdateToolTip(content);
        isShow = true;
    }

    // 处理OnExit事件
    private void GridImage_OnExit()
    {
        isShow =false;
        //隐藏工具提示

        ToolTip.Instance.Hide();
    }

    private string GetToolTipText(Item item)
    {
        if(item == null)
        {
            return string.Empty;
        }
        StringBuilder sb = new StringBuilder();
        // Uses Unity rich-text color tags: a red name, then a section chosen by ItemType, then
        // white prices and a yellow description. ItemType must match the concrete class, since
        // each as cast is used without a null check; an unknown type skips the middle section.
        sb.AppendFormat("\n<color=red>{0}</color>\n\n", item.Name);
        switch (item.ItemType)
        {
            case "Armor":
                {
                    Armor armor = item as Armor;
                    sb.AppendFormat("生命值:{0}\n防御力:{1}\n\n\n",armor.Life,armor.Defend);
                    break;
                }
            case "Consumable":
                {
                    Consumable consumable = item as Consumable;
                    sb.AppendFormat("HP:{0}\nMP{1}\n\n", consumable.BackHp, consumable.BackMp);
                    break;
                }
            case "Weapon":
                {
                    Weapon weapon = item as Weapon;
                    sb.AppendFormat("最小攻击:{0}\n最大攻击:{1}\n\n",weapon.MinAttack,weapon.MaxAttack);
                    break;
                }
            default:
                break;
                
        }
        sb.AppendFormat("<color=white>购买价格:{0}\n出售价格:{1}</color>\n\n<color=yellow>描述:{2}\n</color>", item.BuyPrice, item.SellPrice, item.Description);

        return sb.ToString();
    }
}
