/*
 * On-screen test buttons drive a position tween through a static toggle delegate. "click me" acts
 * only when something has subscribed to delegate_Toggle: it sets the tween's duration to zero and
 * then fires the delegate forward. "Recover" restores a half-second duration and reactivates the
 * main window.
 */
using UnityEngine;


public class TestPlayTween : MonoBehaviour {

	public GameObject m_TweenTarget;
	public GameObject m_MainWindow;
	
	//对Toggle事件的封装。参数为TweenPos的方向：true为正向，false为反向
	public delegate void Delegate_Toggle(bool kForward);
	private UIPlayTween m_TweenScript = null;

    public TweenPosition m_TweenPos;
	
	/// <summary>
	/// Static, so handlers can subscribe without a reference to this component; it stays null until
	/// one does.
	/// </summary>
	public static Delegate_Toggle delegate_Toggle = null;

    public static Delegate_Toggle delegate_RecoveDuration = null;
	
	void Awake()
	{
		
	}

	// Use this for initialization
	void Start () {
	}
	
    //按钮监听
	void OnGUI()
	{
		if (GUI.Button (new Rect (100,100,100,60), "click me"))
		{
			if( TestPlayTween.delegate_Toggle != null )
			{
                m_TweenPos.duration = 0;

				TestPlayTween.delegate_Toggle(true);
			}
		}

        if (GUI.Button(new Rect(100, 300, 100, 60), "Recover"))
        {
            m_TweenPos.duration = 0.5f;
            m_MainWindow.SetActive(true);
        }
	}

    public void OnClick_Recover()
    {
        
    }
	
}
