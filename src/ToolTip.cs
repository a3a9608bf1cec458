using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tooltip that shows an item's details at the pointer; visibility is driven by the Animator's
/// "isShow" bool.
/// </summary>
public class ToolTip : MonoBehaviour
{
    private Animator anim;
    public Text toolTipText;

    public static ToolTip _instance;

    public static ToolTip Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<ToolTip>();
                if (_instance == null)
                {
                    GameObject gameObject = new GameObject("ToolTip");
                    _instance = gameObject.AddComponent<ToolTip>();
                }

            }
            return _instance;
        }
    }

    private void Awake()
    {
        _instance = this;
        anim = GetComponent<Animator>();
    }

    public void UpdateToolTip(string content)
    {
        toolTipText.text = content;
    }

    public void SetLocationPosition(Vector2 position)
    {
        transform.localPosition = position;
    }

    public void Show()
    {
        anim.SetBool("isShow", true);
    }

    public void Hide()
    {
        anim.SetBool("isShow", false);
    }
}
