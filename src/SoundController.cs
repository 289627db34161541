/*
 * The Game scene's sound effects, played once each on m_AudioSource; clips are looked up by name.
 */
using UnityEngine;

public class SoundController : MonoBehaviour
{
    public static SoundController m_pInstance = null;

    public AudioSource m_AudioSource;
    public AudioClip[] m_Clips = new AudioClip[0];     // named as the callers name them ("Candy", "Dig", ...)

    void Awake()
    {
        m_pInstance = this;
    }

    public void PlaySoundByName(string kName)
    {
        AudioClip clip = System.Array.Find(m_Clips, c => c.name == kName);
        if (clip != null)
        {
            RefreshVolume();
            m_AudioSource.PlayOneShot(clip);
        }
    }

    public void PlayDeadSound()
    {
        PlaySoundByName("Zombie_Dead");
    }

    public void PlayAttackSound()
    {
        PlaySoundByName("Zombie_Attack");
    }

    public void PlayFenceBeAttackedSound()
    {
        PlaySoundByName("Fence_BeAttacked");
    }

    // Silent while the volume switch is off
    public void RefreshVolume()
    {
        m_AudioSource.mute = !GameRunningData.m_pInstance.m_bCanChangeVolume;
    }
}
