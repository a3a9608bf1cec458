/*
 * Menu panel that toggles through its animator's Show trigger and wires the main-menu button to a
 * confirmation dialog whose confirm button loads scene 0.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MenuPanel : MonoBehaviour
{
    Animator animator;
    public Button itemBtn;
    public Button missionBtn;
    public Button skillBtn;
    public Button mainMenuBtn;

    void Start()
    {
        animator = GetComponent<Animator>();                    
        mainMenuBtn.onClick.AddListener(delegate () {            
            UIWindow.Instance.SetWindowType(UIWindow.WindowType.Alert);
            UIWindow.Instance.SetWindowTitle("警告");
            UIWindow.Instance.SetMainContent("确认返回主菜单？你只有在城镇时才能保存进度！");
            UIWindow.Instance.SetLeftButtonName("取消");
            // The shared dialog's buttons keep listeners from earlier uses, so they are cleared
            // before this dialog's actions are added; without that, one click would also run the
            // old handlers.
            UIWindow.Instance.leftButton.onClick.RemoveAllListeners();
            UIWindow.Instance.leftButton.onClick.AddListener(UIWindow.Instance.Hide);
            UIWindow.Instance.SetRightButtonName("确认");
            UIWindow.Instance.rightButton.onClick.RemoveAllListeners();
            UIWindow.Instance.rightButton.onClick.AddListener(delegate ()//回到菜单
            {
                SceneManager.LoadScene(0);
            });            
            UIWindow.Instance.Show();
        });       
        
    }
    public void ShowOrHide()
    {
        animator.SetTrigger("Show");
    }
    // Update is called once per frame
    void Update ()
    {
		
	}
	
}
