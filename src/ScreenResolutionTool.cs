/*
 * A debug overlay. A right mouse click shows m_DataTool and draws the screen resolution in a large
 * label, and a middle click hides both.
 */
using UnityEngine;

public class ScreenResolutionTool : MonoBehaviour
{
	//这个script是屏幕分辨率的工具，只有在按下指定的键位后才会开启，否则屏幕不会显示

	//这里的变量用于表示是否需要显示当前的屏幕分辨率
	bool	m_bIsShow;

	public GameObject	m_DataTool;//显示Data的对象	

	void OnGUI()
	{
		//当鼠标按下的时候，切换这个变量的bool值
		
		if(Input.GetMouseButtonDown(1))
		{
			m_bIsShow = true;
			m_DataTool.SetActive(true);
			Debug.Log("标记是" + m_bIsShow);
		}

        if (Input.GetMouseButtonDown(2))
        {
            m_bIsShow = false;
            m_DataTool.SetActive(false);
        }

        if (m_bIsShow)
        {
            // This sets the font size on the shared GUI skin, so every later GUI label drawn with
            // it uses size 30 too.
            GUI.skin.label.fontSize = 30;

            GUI.Label(new Rect(0, 0, 400, 200), "屏幕分辨率是 :" + Screen.width + "X" + Screen.height);
        }

	}

}
