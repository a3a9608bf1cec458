/*
 * Makes a scene character talk through the shared NpcTalk panel. When a collider named Hurt enters
 * its trigger, it fills and shows the panel. Any collider leaving hides the panel and posts a
 * parting message, and a one-time hint is posted when the player first comes within 3 units.
 */
using UnityEngine;

public class Npc : MonoBehaviour
{
    public enum MissionType
    {
        NONE,
        ACCEPTABLE,
        NOTFINISHED,
        FINISHED
    }
    public string npc_name;
    public Sprite npc_image;

    private bool tip = false;
    public string firstGesture;
    public string leavingGesture;
    /// <summary>
    /// npc对白框显示
    /// </summary>
    /// <param name="talk_content"></param>
    public void Talk(string talk_content)
    {
        NpcTalk.Instance.SetNpcName(npc_name);
        NpcTalk.Instance.SetNpcImage(npc_image);
        NpcTalk.Instance.SetNpcTalkContent(talk_content);
    }


    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.name == "Hurt")
        {
            // The replace turns literal backslash-n sequences in the text field into real line
            // breaks.
            Talk(firstGesture.Replace("\\n", "\n"));
            NpcTalk.Instance.Show();
        }

    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        NpcTalk.Instance.Hide();
        GameManager.Instance.PutMessage(leavingGesture.Replace("\\n", "\n"));

    }
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Vector3.Distance(Player.Instance.transform.position, transform.position) <= 3 && !tip)
        {
            GameManager.Instance.PutMessage("附近好像有人");
            tip = true;
        }

    }


}
