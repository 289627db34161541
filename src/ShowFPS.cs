/*
 * Measures the frame rate over each interval of m_fUpdateInterval seconds of real time and draws
 * it, with the current wave and level, in a debug label.
 */
using UnityEngine;

public class ShowFPS : MonoBehaviour
{   
    public float m_fUpdateInterval = 0.5F;

	
    private float m_fLastInterval;
    private int m_nFrames;
    private float m_fFps;
	
	// Use this for initialization
	void Start ()
	{
		m_fLastInterval = Time.realtimeSinceStartup;
        m_nFrames = 0;
	}
    
	void OnGUI()
	{
        GUI.skin.label.fontSize = 30;
		// Both LevelManager and GameRunningData instances must exist, and the stored level index
		// is shown plus one.
		GUI.Label(new Rect(0,0,200,200),"FPS : " + m_fFps.ToString("f2") + " \n波数 ： " + LevelManager.m_pInstance.m_nCurrentWave + "\n当前关卡 ： " + (GameRunningData.m_pInstance.m_nCurrentSelectLevel + 1) + "\n总关卡数 : " + LevelStaticData.LEVEL_COUNT);
	}
	
	// Update is called once per frame
	void Update ()
	{
		++m_nFrames;
		
		if(Time.realtimeSinceStartup > m_fLastInterval + this.m_fUpdateInterval)
		{
			// Real time ignores Time.timeScale; for example, 30 frames over 0.51 s gives about
			// 58.8.
			m_fFps = m_nFrames / (Time.realtimeSinceStartup - m_fLastInterval);
		    m_nFrames = 0;
		    m_fLastInterval = Time.realtimeSinceStartup;
		}
	
	}
}
