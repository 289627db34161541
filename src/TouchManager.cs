/*
 * Turns taps and mouse clicks into hits. Each frame, ProcessLogic raycasts through every new
 * touch, or through the mouse outside mobile players, and acts on the tag it hits. ZOMBIE gets the
 * shared hit message, BACKGROUND resets the combo and BUTCHER_STOMACH plays a sound.
 * ZOMBIE_BUTCHER gets a message when pressed and another when the hold ends or slides off it.
 * Touch holds are tracked per finger id, mouse holds by one object and a flag, and InitScript
 * clears both between rounds.
 */
using UnityEngine;
using System.Collections.Generic;

public class TouchManager : MonoBehaviour
{
    
	//通用单例
    public static TouchManager m_pInstance = null;
	public LineRenderer line;

    /// <summary>
    /// Created once in Start and reused for every hit, so all receivers get the same MessageBase
    /// instance.
    /// </summary>
    MessageBase m_msg;

    /// <summary>
    /// Mouse-only hold state: whether a left-button press on a butcher is still active, and which
    /// butcher was pressed.
    /// </summary>
    bool m_bIsButcherPressed = false;
    GameObject m_Butcher;

    /// <summary>
    /// The number of fingers now holding a butcher; the Moved check runs only while this is
    /// nonzero.
    /// </summary>
    int m_nPressedCount;


    /// <summary>
    /// Maps each holding finger's id to the butcher it pressed, so the end message goes to that
    /// object wherever the finger goes.
    /// </summary>
    Dictionary<int, GameObject> m_fingerid_To_ButcherObj = new Dictionary<int, GameObject>();

    /// <summary>
    /// Resets the finger map, the count and the mouse hold, so no hold from an earlier round is
    /// ended later.
    /// </summary>
    public void InitScript()
    {
        this.m_nPressedCount = 0;
        this.m_fingerid_To_ButcherObj.Clear();

        this.m_Butcher = null;

        this.m_bIsButcherPressed = false; 
    }

    void Awake()
    {
        m_pInstance = this;
    }

    // Use this for initialization
    void Start()
    {
        m_msg = new MessageBase(MESSAGE_TYPE.MESSAGE_BEATTACK);
    }
    
    void Update()
    {
        ProcessLogic();
    }

    #region Control Player on Specified Platform
    private void ProcessLogic()
    {
        // Only Android and iPhone players read touches; everything else, the editor included, uses
        // the left mouse button.
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {

            int cnt = Input.touchCount;
            if (0 == cnt)
            {
                return;
            }
            // Only the Began, Moved and Ended phases are handled; Stationary and Canceled touches
            // do nothing.
            for (int i = 0; i < cnt; ++i)
            {
                Touch touch = Input.GetTouch(i);
                if (touch.phase == TouchPhase.Began)
                {
                    Ray _ray = Camera.main.ScreenPointToRay(new Vector3(touch.position.x, touch.position.y));
                    RaycastHit _hitInfo;

                    // A miss returns from the whole method, so touches after this index are not
                    // processed this frame.
                    if (!Physics.Raycast(_ray, out _hitInfo))
                    {
                        return;
                    }

                    if (null == _hitInfo.collider)
                    {
                        return;
                    }

                    if (_hitInfo.collider.gameObject.tag == "ZOMBIE")
                    {
                        // SendMessage calls MSG_ENEMY_BEHAVIOUR on every script of the hit object.
                        // This class only ever sets m_IsTapped to true.
                        _hitInfo.collider.gameObject.SendMessage("MSG_ENEMY_BEHAVIOUR", m_msg);
                        GameRunningData.m_pInstance.m_IsTapped = true;
                    }
                    else if (_hitInfo.collider.gameObject.tag == "BACKGROUND")
                    {
                        Debug.Log("当前点击背景，当前的i值是:" + i);
                        Score.m_pInstance.SetComboZero();
                    }
                    else if (_hitInfo.collider.gameObject.tag == "ZOMBIE_BUTCHER")
                    {
                        Debug.Log("当前点击屠夫，当前的i值是:" + i);
                        Debug.Log("finger id is : " + touch.fingerId + " obj id is : " + _hitInfo.collider.gameObject.GetInstanceID());
                        // Add runs before the press message, so if this finger id is already
                        // mapped, the exception skips the message and the count increase.
                        m_fingerid_To_ButcherObj.Add(touch.fingerId, _hitInfo.collider.gameObject);
                        _hitInfo.collider.gameObject.SendMessage("MSG_ENEMY_BEHAVIOUR", m_msg);
                        m_nPressedCount++;

                        GameRunningData.m_pInstance.m_IsTapped = true;
                    }
					else if(_hitInfo.collider.gameObject.tag == "BUTCHER_STOMACH")
					{
						SoundController.m_pInstance.PlaySoundByName("ZombieButcher_Stomach");
					}
                }
                else if (touch.phase == TouchPhase.Moved)
                {

                    Ray _ray = Camera.main.ScreenPointToRay(new Vector3(touch.position.x, touch.position.y));
                    RaycastHit _hitInfo;
                    if (!Physics.Raycast(_ray, out _hitInfo))
                    {
                        return;
                    }

                    if (null == _hitInfo.collider)
                    {
                        return;
                    }

                    // A finger that slides onto any collider not tagged ZOMBIE_BUTCHER ends its
                    // hold: its stored butcher gets the second message and the entry is removed.
                    // Sliding onto another butcher keeps the hold.
                    if (_hitInfo.collider.tag != "ZOMBIE_BUTCHER" && m_nPressedCount != 0)
                    {
                        Debug.Log("当前手指滑动离开屠夫，当前的i值是:" + i);

                        if (m_fingerid_To_ButcherObj.ContainsKey(touch.fingerId))
                        {
                            Debug.Log("finger id is : " + touch.fingerId + " obj id is : " + _hitInfo.collider.gameObject.GetInstanceID());
                            m_nPressedCount--;
                            m_fingerid_To_ButcherObj[touch.fingerId].SendMessage("MSG_ENEMY_BEHAVIOUR", m_msg);
                            m_fingerid_To_ButcherObj.Remove(touch.fingerId);
                        }

                        return;
                    }
                }
                else if (touch.phase == TouchPhase.Ended)
                {
                    Debug.Log("当前手指的finger id is : " + touch.fingerId);

                    Ray _ray = Camera.main.ScreenPointToRay(new Vector3(touch.position.x, touch.position.y));
                    RaycastHit _hitInfo;
                    if (!Physics.Raycast(_ray, out _hitInfo))
                    {
                        return;
                    }

                    if (null == _hitInfo.collider)
                    {
                        return;
                    }

                    // The end message goes to the butcher this finger pressed, wherever the finger
                    // lifts. This happens only if the ray at the lift point hits a collider;
                    // otherwise the entry and the count stay.
                    if (m_fingerid_To_ButcherObj.ContainsKey(touch.fingerId))
                    {
                        Debug.Log("finger id is : " + touch.fingerId + " obj id is : " + _hitInfo.collider.gameObject.GetInstanceID());
                        m_fingerid_To_ButcherObj[touch.fingerId].SendMessage("MSG_ENEMY_BEHAVIOUR", m_msg);
                        m_fingerid_To_ButcherObj.Remove(touch.fingerId);
                        m_nPressedCount--;
                    }
                }
            }
        }
        else
        {
            // GetMouseButtonDown is true only on the press frame, so the held branch below starts
            // on the next frame.
            if (Input.GetMouseButtonDown(0))//相当于touch.phase == touchphase.Began,手指开始触摸屏幕
            {

                Ray _ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit _hitInfo;
                if (!Physics.Raycast(_ray, out _hitInfo))
                {
                    return;
                }

                if (null == _hitInfo.collider)
                {
                    return;
                }

                if (_hitInfo.collider.gameObject.tag == "ZOMBIE")
                {
                    _hitInfo.collider.gameObject.SendMessage("MSG_ENEMY_BEHAVIOUR", m_msg);
                    GameRunningData.m_pInstance.m_IsTapped = true;
                }
                else if (_hitInfo.collider.gameObject.tag == "BACKGROUND")
                {
                    Debug.Log("重置Combo数");
                    Score.m_pInstance.SetComboZero();
                }
                else if (_hitInfo.collider.gameObject.tag == "ZOMBIE_BUTCHER")
                {

                    _hitInfo.collider.gameObject.SendMessage("MSG_ENEMY_BEHAVIOUR", m_msg);

                    // Stored for the held and release checks below; a new press replaces it.
                    m_Butcher = _hitInfo.collider.gameObject;

                    this.m_bIsButcherPressed = true;

                    GameRunningData.m_pInstance.m_IsTapped = true;
                }
				else if(_hitInfo.collider.gameObject.tag == "BUTCHER_STOMACH")
				{
					SoundController.m_pInstance.PlaySoundByName("ZombieButcher_Stomach");
				}
            }
            else if (Input.GetMouseButton(0))//相当于touch.phase == touchphase.moved,手指在屏幕上移动，如果手指没移动会一直发送这个消息...相当于长按鼠标
            {
                Ray _ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit _hitInfo;
                if (!Physics.Raycast(_ray, out _hitInfo))
                {
                    return;
                }

                if (null == _hitInfo.collider)
                {
                    return;
                }
                // Holding over any non-butcher collider sends the stored butcher its second
                // message once, because the flag is cleared first.
                if (_hitInfo.collider.tag != "ZOMBIE_BUTCHER" && m_bIsButcherPressed == true)
                {
                    m_bIsButcherPressed = false;
                    m_Butcher.SendMessage("MSG_ENEMY_BEHAVIOUR", m_msg);
                    return;
                }

            }
            else if (Input.GetMouseButtonUp(0))//手指离开屏幕的瞬間觸發
            {
                Ray _ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit _hitInfo;
                if (!Physics.Raycast(_ray, out _hitInfo))
                {
                    return;
                }

                if (null == _hitInfo.collider)
                {
                    return;
                }

                // Unlike touch, the end message goes to whatever ZOMBIE_BUTCHER is under the
                // cursor, and only while the hold is still active.
                if (m_bIsButcherPressed == true && _hitInfo.collider.gameObject.tag == "ZOMBIE_BUTCHER")
                {
                    _hitInfo.collider.gameObject.SendMessage("MSG_ENEMY_BEHAVIOUR", m_msg);
                }

                // Cleared only when the release ray hits a collider; a release over empty space
                // returns above and leaves it set.
                m_bIsButcherPressed = false;
            }
        }      
    }
    #endregion
}
