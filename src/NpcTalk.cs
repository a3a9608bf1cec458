/*
 * Holds the dialog panel that Npc fills with a name, a portrait and a line of text. Visibility is
 * set through the Animator's isShow bool, not by enabling objects, so the panel's animator
 * controller decides what Show and Hide look like.
 */
using UnityEngine;
using UnityEngine.UI;

public class NpcTalk : MonoBehaviour
{
    private Animator anim;
    public Text npc_talk_content;
    public Text npc_name;
    public Image npc_image;

    public static NpcTalk _instance;
    public static NpcTalk Instance
    {
        get
        {
            // Searches the scene first and creates a bare GameObject only as a fallback.
            if (_instance == null)
            {
                _instance = FindObjectOfType<NpcTalk>();
                if (_instance == null)
                {
                    GameObject gameObject = new GameObject("NpcTalk");
                    _instance = gameObject.AddComponent<NpcTalk>();
                }

            }
            return _instance;
        }
    }

    private void Awake()
    {
        _instance = this;
        // The Animator is fetched once here, and Show and Hide rely on it.
        anim = GetComponent<Animator>();
    }

    public void Show()
    {
        anim.SetBool("isShow", true);
    }

    public void Hide()
    {
        anim.SetBool("isShow", false);
    }

    public void SetNpcName(string name)
    {
        npc_name.text = name;
    }

    public void SetNpcImage(Sprite imageSprite)
    {
        npc_image.sprite = imageSprite;
    }

    public void SetNpcTalkContent(string content)
    {
        npc_talk_content.text = content;
    }
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }


}
