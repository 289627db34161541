/*
 * Fits the scene to the device's aspect ratio. InitScript, called from outside, and UIAdaption
 * stretch a transform horizontally by the camera aspect divided by Common.ASPECT. On Start, the
 * left and right transform lists are shifted sideways in opposite directions by three times the
 * difference between 0.6 and the aspect.
 */
using UnityEngine;

public class SelfAdaption : MonoBehaviour
{
    //全局静态变量，用于其他游戏中的场景得到SelfAdaption类
    public static SelfAdaption m_pInstance=null;
    //游戏中设计时，所有可视物体平衡点为X=0,Z=0.所有放在这个GameObject子类中
	public GameObject m_AdaptionObjRoot;

    //用于放置非居中的UI组件，可以在Inspector面板中手动设置
	public Transform[] m_leftTrans;
	public Transform[] m_rightTrans;

    float m_Aspect;
    void Awake()
    {
        m_pInstance = this;
    }
    
    //实例化完毕后进行游戏屏幕适配
    public void InitScript()
    {
        //通过Camera组件获得宽高比
		m_Aspect = Camera.main.aspect;

		Debug.Log("当前设备的宽高比是 ： " + m_Aspect);
        // Only X is scaled; when the aspect equals Common.ASPECT the scale is 1.
        m_AdaptionObjRoot.transform.localScale = new Vector3(m_Aspect / Common.ASPECT, 1, 1);

        
    }
    
    //UI的宽度适配
    public void UIAdaption(Transform kTransform)
    {
        m_Aspect = Camera.main.aspect;
		
		kTransform.localScale = new Vector3(m_Aspect / Common.ASPECT, 1, 1);
    }

	// Use this for initialization
	void Start ()
	{
        InitComPosWithAspect();
	}

    //让左右两组物体按照他们所在方位进行偏移
    private void InitComPosWithAspect()
    {

		//这组在左侧
        LeftComAdjust();

		//这组在右侧
        RightComAdjust();

    }

	void LeftComAdjust()
	{
		for (int i = 0; i < m_leftTrans.Length; i++)
		{
			m_leftTrans[i].position = new Vector3(m_leftTrans[i].position.x + GetAspectDif() * 3, m_leftTrans[i].position.y, m_leftTrans[i].position.z);
		}
	}

	void RightComAdjust()
	{
		for (int i = 0; i < m_rightTrans.Length; i++)
		{
			m_rightTrans[i].position = new Vector3(m_rightTrans[i].position.x - GetAspectDif() * 3, m_rightTrans[i].position.y, m_rightTrans[i].position.z);
		}
	}
    //获得当前的宽高比与标准宽高比的差值
	private float GetAspectDif()
	{

		// A 9:16 portrait camera (aspect 0.5625) gives 0.0375, so left objects move right and
		// right objects move left by 0.1125 units. Any aspect above 0.6 moves them outward
		// instead.
		return Common.ASPECT - Camera.main.aspect;	
	}
}
