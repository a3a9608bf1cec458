/*
 * Spawns floating text popups for damage, exp, level-ups and potion gains from a prefab onto a
 * canvas. Each method clones the prefab and sets its Text content and color. It then places the
 * clone at this object's viewport point raised by an offset and parents it to the canvas without
 * keeping world position.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShutHurt : MonoBehaviour
{
    public GameObject prefabs;
    public Transform canvasTransform;
    public float moveSpeed = 1;
    // Start is called before the first frame update
    void Start()
    {

    }

    /// <summary>
    /// 显示Hp减少
    /// </summary>
    /// <param name="damage"></param>
    public void ShowDecreaseHp(float damage)
    {
        //实例化 伤害显示对象
        GameObject gameObject = GameObject.Instantiate<GameObject>(prefabs);
        // Two decimals are shown, so damage 3.456 reads "-3.46 HP". The prefab must carry a Text
        // component.
        gameObject.GetComponent<Text>().text = "-" + damage.ToString("f2")+ " HP";
        gameObject.transform.position = Camera.main.WorldToViewportPoint(transform.position) + new Vector3(0,30,0);
        // Passing false keeps the position just assigned as the local position under the canvas.
        gameObject.transform.SetParent(canvasTransform, false);
    }

    /// <summary>
    /// 显示经验值增加
    /// </summary>
    /// <param name="award"></param>
    public void ShowIncreaseExp(float award)
    {
        //实例化 伤害显示对象
        GameObject gameObject = GameObject.Instantiate<GameObject>(prefabs);
        gameObject.GetComponent<Text>().color = Color.yellow;
        gameObject.GetComponent<Text>().text = "+" + award.ToString("f2") +" EXP";
        gameObject.transform.position = Camera.main.WorldToViewportPoint(transform.position) + new Vector3(0, 30, 0);
        gameObject.transform.SetParent(canvasTransform, false);
    }

    public void ShowLevelUp()
    {
        //实例化 伤害显示对象
        GameObject gameObject = GameObject.Instantiate<GameObject>(prefabs);
        gameObject.GetComponent<Text>().color = Color.yellow;
        gameObject.GetComponent<Text>().fontSize = 40;
        gameObject.GetComponent<Text>().text = "Level Up!!!";
        // Level-up text is larger and sits at twice the usual offset, 60 instead of 30.
        gameObject.transform.position = Camera.main.WorldToViewportPoint(transform.position) + new Vector3(0, 60, 0);
        gameObject.transform.SetParent(canvasTransform, false);
    }

    public void ShowHPPlus()
    {
        //实例化 伤害显示对象
        GameObject gameObject = GameObject.Instantiate<GameObject>(prefabs);
        gameObject.GetComponent<Text>().color = Color.green;
        // The text is fixed at +15, the amount ItemManager's potion use passes to IncreaseHp.
        gameObject.GetComponent<Text>().text = "+15";
        gameObject.transform.position = Camera.main.WorldToViewportPoint(transform.position) + new Vector3(0, 30, 0);
        gameObject.transform.SetParent(canvasTransform, false);
    }

    public void ShowMPPlus()
    {
        //实例化 伤害显示对象
        GameObject gameObject = GameObject.Instantiate<GameObject>(prefabs);
        gameObject.GetComponent<Text>().color = Color.blue;
        // The text is fixed at +5, the mana ItemManager's blue potion use passes to IncreaseMp.
        gameObject.GetComponent<Text>().text = "+5";
        gameObject.transform.position = Camera.main.WorldToViewportPoint(transform.position) + new Vector3(0, 30, 0);
        gameObject.transform.SetParent(canvasTransform, false);
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
