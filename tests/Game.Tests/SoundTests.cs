/*
 * Tests the volume switch from end to end: turning it off mutes the music and the sound sources
 * and shows the red line, the off state survives a restart and a move into a level, and switching
 * it on again from the level's pause window unmutes them.
 */
using Xunit;

public class SoundTests : GameTest
{
    [Fact]
    public void VolumeSwitchOffSilencesMusicAndSoundsShowsRedLineAndStaysOff()
    {
        Boot();
        Assert.False(MusicController.m_pInstance.m_AudioSource.mute);
        Assert.False(Named("m_RedLineWithVolumeSwitch").activeSelf);

        Get<VolumeController>().OnClick_SwitchVolume();
        // Sounds are started after the switch, so the mute checks cover sources that begin playing
        // while the volume is off.
        MainSceneSoundController.m_pInstance.PlaySoundByName("Button_Click");
        PersistSoundController.m_pInstance.PlaySoundByName("GetScoreCount_GameClear");
        Assert.True(MusicController.m_pInstance.m_AudioSource.mute);
        Assert.True(MainSceneSoundController.m_pInstance.m_AudioSource.mute);
        Assert.True(PersistSoundController.m_pInstance.GetComponent<UnityEngine.AudioSource>().mute);
        Assert.True(Named("m_RedLineWithVolumeSwitch").activeSelf);

        Restart();
        Assert.False(Data.m_bCanChangeVolume);
        Assert.True(MusicController.m_pInstance.m_AudioSource.mute);
        // The music is still playing after the restart, only muted, so the switch mutes playback
        // and does not stop it.
        Assert.True(MusicController.m_pInstance.m_AudioSource.isPlaying);
        Assert.True(Named("m_RedLineWithVolumeSwitch").activeSelf);
        PlayLevel(1);
        SoundController.m_pInstance.PlayDeadSound();
        Assert.True(SoundController.m_pInstance.m_AudioSource.mute);

        Get<VolumeController>().OnClick_SwitchVolume();      // back on from the game's pause window
        SoundController.m_pInstance.PlayDeadSound();
        Assert.False(SoundController.m_pInstance.m_AudioSource.mute);
        Assert.False(MusicController.m_pInstance.m_AudioSource.mute);
        Assert.False(Named("m_RedLineWithVolumeSwitch").activeSelf);
    }
}
