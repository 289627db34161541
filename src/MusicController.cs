/*
 * Background music on one looping AudioSource: the main theme, the last wave's warning and the boss
 * music; lives across scenes.
 */
using UnityEngine;

public class MusicController : MonoBehaviour
{
    public static MusicController m_pInstance = null;

    public AudioSource m_AudioSource;
    public AudioClip m_MainSceneBGMusic;
    public AudioClip m_WarningMusic;
    public AudioClip m_BossMusic;

    void Awake()
    {
        m_pInstance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void PlayMainSceneBGMusic()
    {
        PlayMusic(m_MainSceneBGMusic, true);
    }

    public void PlayWarningMusic()
    {
        PlayMusic(m_WarningMusic, false);
    }

    public void PlayBossMusic()
    {
        PlayMusic(m_BossMusic, true);
    }

    void PlayMusic(AudioClip kClip, bool kLoop)
    {
        m_AudioSource.clip = kClip;
        m_AudioSource.loop = kLoop;
        RefreshVolume();
        m_AudioSource.Play();
    }

    // Silent while the volume switch is off
    public void RefreshVolume()
    {
        m_AudioSource.mute = !GameRunningData.m_pInstance.m_bCanChangeVolume;
    }
}
