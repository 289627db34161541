/*
 * The volume switch: GameRunningData.m_bCanChangeVolume on or off (saved), applied to the music
 * and every sound controller; the registered UI shows the red line over the switch when off.
 */
using UnityEngine;

public class VolumeController : MonoBehaviour
{
    public static VolumeController m_pInstance = null;

    public delegate void Delegate_RefreshSwitchState();
    public static Delegate_RefreshSwitchState delegate_RefreshSwitchState;

    void Awake()
    {
        m_pInstance = this;
    }

    // Applies the current switch state to the controllers and the switch's UI
    public void InitScript()
    {
        if (MusicController.m_pInstance != null) MusicController.m_pInstance.RefreshVolume();
        if (PersistSoundController.m_pInstance != null) PersistSoundController.m_pInstance.RefreshVolume();
        if (SoundController.m_pInstance != null) SoundController.m_pInstance.RefreshVolume();
        if (MainSceneSoundController.m_pInstance != null) MainSceneSoundController.m_pInstance.RefreshVolume();

        if (delegate_RefreshSwitchState != null)
        {
            delegate_RefreshSwitchState();
        }
    }

    public void OnClick_SwitchVolume()
    {
        GameRunningData.m_pInstance.m_bCanChangeVolume = !GameRunningData.m_pInstance.m_bCanChangeVolume;
        ProfileManager.GetInstance().SetBoolProfile(ProfileManager.m_sSaveFile + "CanChangeVolume", GameRunningData.m_pInstance.m_bCanChangeVolume);
        InitScript();
    }
}
