/*
 * Scrolling message log. AddItem clones the item template under MessageContent, places each entry
 * one item height below the last, grows the content when entries overflow and scrolls to the
 * bottom. RemoveItem destroys an entry and shifts the later ones up. Start must run before
 * AddItem, since it records the content's starting size, the template height and its local
 * position.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class InitMessage : MonoBehaviour {

    public GameObject item;
    private GameObject myMessage;
    private GameObject parent;
    private Vector3 itemLocalPos;
    private Vector2 contentSize;
    private float itemHeight;
    private List<GameObject> messages = new List<GameObject>();
	// Use this for initialization
	void Start ()
    {
        parent = GameObject.Find("MessageContent");
        contentSize = parent.GetComponent<RectTransform>().sizeDelta;
        itemHeight = item.GetComponent<RectTransform>().rect.height;
        itemLocalPos = item.transform.localPosition;
    }

    public void AddItem(string text)
    {
        Debug.Log("added message : " + text);
        GameObject message1 = Instantiate(item);
        message1.transform.Find("Text").GetComponent<Text>().text = text;
        message1.GetComponent<Transform>().SetParent(parent.GetComponent<Transform>(),false);
        // Entry n sits n heights below the template; e.g. with height 30 and three entries already
        // placed, the fourth goes 90 below.
        message1.transform.localPosition = new Vector3(itemLocalPos.x, itemLocalPos.y-messages.Count*itemHeight, 0);
        messages.Add(message1);

        // The content only grows past its starting size; with fewer entries it keeps the original
        // height.
        if (contentSize.y <= messages.Count * itemHeight)
        {
            parent.GetComponent<RectTransform>().sizeDelta = new Vector2(contentSize.x, messages.Count * itemHeight);
        }
        // Layout is refreshed first so that setting the position to 0, the bottom, uses the new
        // content size.
        Canvas.ForceUpdateCanvases();   //强制更新画布
        GetComponent<ScrollRect>().verticalNormalizedPosition = 0;
    }

    public void RemoveItem(GameObject t)
    {
        int index = messages.IndexOf(t);

        messages.Remove(t);
        Destroy(t);
        for (int i = index; i < messages.Count; i++)//将之后的item上移
        {
            messages[i].transform.localPosition += new Vector3(0, itemHeight, 0);
        }

        if (contentSize.y <= messages.Count * itemHeight)
        {
            parent.GetComponent<RectTransform>().sizeDelta = new Vector2(contentSize.x, messages.Count * itemHeight);
        }
        else
        {
            parent.GetComponent<RectTransform>().sizeDelta = contentSize;
        }
    }

    // Update is called once per frame
    void Update () {
		
	}
}
