/*
 * At scene start, shows every object in m_Active and then hides every object in m_InActive.
 * Because hiding runs second, an object listed in both ends up inactive.
 */
using UnityEngine;

public class MainActiveController : MonoBehaviour
{
    //需要在游戏刚开始时显示活动的物体
    public GameObject[] m_Active;
    public GameObject[] m_InActive;


	// Use this for initialization
	void Start ()
	{
        SetWindowActiveTrue();
        SetWindowAvtiveFalse();
	}

    private void SetWindowActiveTrue()
    {
        for (int i = 0; i < m_Active.Length; i++)
        {
            m_Active[i].SetActive(true);
        }
    }

    private void SetWindowAvtiveFalse()
    {
        for (int i = 0; i < m_InActive.Length; i++)
        {
            m_InActive[i].SetActive(false);
        }
    }
	// Update is called once per frame
	void Update ()
	{
	
	}
}
