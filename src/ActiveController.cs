/*
 * At scene start, sets the game scene's windows to their first state. The progress bar and playing
 * window are shown. The win, game-over and pause windows, the three stars, the high-score markers
 * and the pause collider are hidden. The m_Active and m_InActive lists set in the Inspector are
 * applied after that, so they override the fixed settings, and an object in both lists ends up
 * hidden.
 */
using UnityEngine;

public class ActiveController : MonoBehaviour 
{
	public GameObject m_ProgressBar;
	public GameObject m_GameWinWindow;
	public GameObject m_GameOverWindow;
	public GameObject m_GamePlayingWindow;
	public GameObject m_GamePauseWindwo;
	public GameObject m_PauseWindowCollider;
	public GameObject m_StarMiddle;
	public GameObject m_StarRight;
	public GameObject m_StarLight;
	public GameObject m_NewHighScore;
    public GameObject m_HighScoreSprite;

    public GameObject[] m_Active;
    public GameObject[] m_InActive;

	// Use this for initialization
	void Start () 
	{
		SetActiveTrue();
		SetActiveFalse();
        SetWindowActiveTrue();
        SetWindowAvtiveFalse();
		
	}

    private void SetWindowActiveTrue()
    {
        for(int i=0;i<m_Active.Length;i++)
        {
            // Every element must be assigned, because a null entry throws and the objects after it
            // are not changed.
            m_Active[i].SetActive(true);
        }
    }

    private void SetWindowAvtiveFalse()
    {
        for (int i = 0; i < m_InActive.Length;i++)
        {
            m_InActive[i].SetActive(false);
        }
    }
	
	void SetActiveTrue()
	{
		m_ProgressBar.SetActive(true);
		m_GamePlayingWindow.SetActive(true);
	}
	
	void SetActiveFalse()
	{
		m_GameWinWindow.SetActive(false);
        m_StarMiddle.SetActive(false);
        m_StarRight.SetActive(false);
        m_StarLight.SetActive(false);
        m_NewHighScore.SetActive(false);
		m_GameOverWindow.SetActive(false);
		m_GamePauseWindwo.SetActive(false);
        m_HighScoreSprite.SetActive(false);
		m_PauseWindowCollider.SetActive(false);
	}
    // Update is called once per frame
	void Update () 
	{
	
	}
}
