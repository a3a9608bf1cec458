using UnityEngine;
using UnityEngine.UI;

public class UIWindow : MonoBehaviour
{
	public static UIWindow _instance;

	public static UIWindow Instance
	{
		get
		{
			// Looks for an existing window first, then builds a bare one; a built window has no
			// Text, Button or Animator references assigned.
			if (_instance == null)
			{
				// if not, we try using FindObject
				_instance = FindObjectOfType<UIWindow>();

				// and if we still can't find the manager
				if (_instance == null)
				{
					// let's just make one
					GameObject UIWindowGO = new GameObject("UIWindow");
					_instance = UIWindowGO.AddComponent<UIWindow>();
				}
			}

			return _instance;
		}
	}

	public enum WindowType {Tip, Alert, MissionTip};
	public WindowType windowType;

	public Text leftButtonName;
	public Text rightButtonName;
	public Text mainContent;
	public Text windowTitle;

	public Button leftButton;
	public Button rightButton;

	private Animator animator;

	#region business scripts

	/// <summary>
	/// Sets the type of the window.
	/// </summary>
	/// <param name="windowType">Window type.</param>
	public void SetWindowType(WindowType windowType)
	{
		this.windowType = windowType;
	}

	/// <summary>
	/// Sets the name of the left button.
	/// </summary>
	/// <param name="name">Name.</param>
	public void SetLeftButtonName(string name)
	{
		leftButtonName.text = name;
	}

	/// <summary>
	/// Sets the name of the right button.
	/// </summary>
	/// <param name="name">Name.</param>
	public void SetRightButtonName(string name)
	{
		rightButtonName.text = name;
	}

	/// <summary>
	/// Sets the main content of the window.
	/// </summary>
	/// <param name="content">Content.</param>
	public void SetMainContent(string content)
	{
		mainContent.text = content;
	}

	/// <summary>
	/// Sets the window title.
	/// </summary>
	/// <param name="title">Title.</param>
	public void SetWindowTitle(string title)
	{
		windowTitle.text = title;
	}

	/// <summary>
	/// Show
	/// </summary>
	public void Show()
	{
		// The Animator controller needs a bool parameter named "isShow" for these calls to drive
		// the transition.
		animator.SetBool("isShow", true);
	}

	/// <summary>
	/// Hide
	/// </summary>
	public void Hide()
	{
		animator.SetBool("isShow", false);
	}
	#endregion

	void Awake()
	{
		// Each Awake overwrites the cached instance, so the last window to wake becomes Instance.
		_instance = this;
	}

	void Start()
	{
		// Fetched in Start, so Show and Hide need this object's Start to have run first.
		animator = this.GetComponent<Animator>();
	}

	void Update()
	{

	}
}
