/*
 * The Main scene's achievement window and its red notice, which shows while some achievement has
 * been got since the window was last opened.
 */
using UnityEngine;

public class AchievementUIController : MonoBehaviour
{
    public static AchievementUIController m_pInstance = null;

    public GameObject m_AchievementWin;     // the achievement window
    public GameObject m_AchRedNotice;       // red dot on the achievement button

    const string SEEN_COUNT_KEY = "AchievementSeenCount";   // got achievements when the window was last opened

    void Awake()
    {
        m_pInstance = this;
    }

    public void RefreshAch_RedNotice()
    {
        m_AchRedNotice.SetActive(GetGotCount() > PlayerPrefs.GetInt(ProfileManager.m_sSaveFile + SEEN_COUNT_KEY, 0));
    }

    public bool IsAchWinOpened()
    {
        return m_AchievementWin.activeSelf;
    }

    public void OnClick_OpenAchWin()
    {
        m_AchievementWin.SetActive(true);
        PlayerPrefs.SetInt(ProfileManager.m_sSaveFile + SEEN_COUNT_KEY, GetGotCount());
        PlayerPrefs.Save();
        RefreshAch_RedNotice();
    }

    public void OnClick_CloseAchWin()
    {
        m_AchievementWin.SetActive(false);
    }

    int GetGotCount()
    {
        int count = 0;
        foreach (bool isGot in GameRunningData.m_pInstance.m_AchievementIsGot)
        {
            if (isGot)
            {
                count++;
            }
        }
        return count;
    }
}
