/*
 * A singleton that persists across scene loads and holds the platform chosen in the Inspector;
 * Awake publishes it as m_pInstance.
 */
using UnityEngine;

public class SwitchController : MonoBehaviour
{
	//Android和IOS 默认设置为Android
	public _PlatForm m_platform;

	//静态的全局变量用于游戏中所有的场景中的得到该Script
	public static SwitchController m_pInstance = null;

    void Awake()
    {
        m_pInstance = this;
		DontDestroyOnLoad(gameObject);
	}
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
}
