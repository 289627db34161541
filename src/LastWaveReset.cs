/*
 * Animation-driven gate for the last wave. A "Wait" event closes the gate and plays the warning
 * music; a "Reset" event reopens it, plays the boss music and hides the object.
 */
using UnityEngine;

public class LastWaveReset : MonoBehaviour
{
    /// <summary>
    /// These flags are static, so they outlive this object; InitScript restores them for a new run.
    /// </summary>
    public static bool canCreateLastWave = true;
    public static bool isLastWaveCreated = false;

    void OnAnimEventTrigger(string kAnimName)
    {
        switch (kAnimName)
        {
            case "Wait":
                OnAnim_WaitLastWave();
                break;
            case "Reset":
                OnAnim_ResetLastWave();
                break;
        }
    }

    void OnAnim_ResetLastWave()
    {
        canCreateLastWave = true;
        MusicController.m_pInstance.PlayBossMusic();
        gameObject.SetActive(false);
    }

    void OnAnim_WaitLastWave()
    {
        canCreateLastWave = false;
        MusicController.m_pInstance.PlayWarningMusic();
    }

    public static void InitScript()
    {
        isLastWaveCreated = false;
        canCreateLastWave = true;
    }
}
