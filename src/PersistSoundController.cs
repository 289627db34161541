/*
 * Looped sounds that play until stopped (the dragon fence's hum, the score count-up), one
 * AudioSource each; lives across scenes.
 */
using System.Collections.Generic;
using UnityEngine;

public class PersistSoundController : MonoBehaviour
{
    public static PersistSoundController m_pInstance = null;

    public AudioClip[] m_Clips = new AudioClip[0];     // named as the callers name them

    private Dictionary<string, AudioSource> m_Sources = new Dictionary<string, AudioSource>();

    void Awake()
    {
        m_pInstance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void PlaySoundByName(string kName)
    {
        AudioClip clip = System.Array.Find(m_Clips, c => c.name == kName);
        if (clip == null)
        {
            return;
        }
        AudioSource source;
        if (!m_Sources.TryGetValue(kName, out source))
        {
            source = gameObject.AddComponent<AudioSource>();
            source.clip = clip;
            source.loop = true;
            m_Sources[kName] = source;
        }
        RefreshVolume();
        source.Play();
    }

    public void StopSoundByName(string kName)
    {
        AudioSource source;
        if (m_Sources.TryGetValue(kName, out source))
        {
            source.Stop();
        }
    }

    public void StopAll()
    {
        foreach (AudioSource source in m_Sources.Values)
        {
            source.Stop();
        }
    }

    // Silent while the volume switch is off
    public void RefreshVolume()
    {
        foreach (AudioSource source in m_Sources.Values)
        {
            source.mute = !GameRunningData.m_pInstance.m_bCanChangeVolume;
        }
    }
}
