/*
 * Builds a new lightning skill object each round from the run data, runs its per-frame logic and
 * forwards button presses, strike reports and storm offers to it. With nothing equipped it holds
 * null, and every forward does nothing.
 */
using UnityEngine;

/*
 * The equipped lightning skill in a round (GameRunningData.m_CurrentLightningType at
 * m_nLightningLevel). The player releases it with its button; zombies report strikes
 * (LightningSkill_Small) and, below y 0, offer themselves to the storm (PassiveSkill).
 */
public class LightningMgr : MonoBehaviour
{
    public static LightningMgr m_pInstance = null;

    public bool m_bIsLightningActive;           // the normal lightning's field strikes

    /// <summary>
    /// Null when no lightning is equipped; replaced on each InitScript, so a restart gets full
    /// releases again.
    /// </summary>
    LightningBase m_Lightning;

    void Awake()
    {
        m_pInstance = this;
    }

    public void InitScript()
    {
        // Cleared first so a normal lightning still active at the end of the last round stops
        // striking.
        m_bIsLightningActive = false;
        int nLevel = GameRunningData.m_pInstance.m_nLightningLevel;
        switch (GameRunningData.m_pInstance.m_CurrentLightningType)
        {
            case LIGHTNING_TYPE.LIGHTNING_NORMAL:
                m_Lightning = new LightningNormal(nLevel);
                break;
            case LIGHTNING_TYPE.LIGHTNING_PULSE:
                m_Lightning = new LightningPulse(nLevel);
                break;
            case LIGHTNING_TYPE.LIGHTNING_STORM:
                m_Lightning = new LightningStorm(nLevel);
                break;
            default:
                m_Lightning = null;
                // No skill constructor runs here, so the counter label is shown as 0.
                LightningBase.RefreshLitData(1, 0);
                break;
        }
    }

    void Update()
    {
        if (m_Lightning != null)
        {
            m_Lightning.ProcessLogic();
        }
    }

    public void OnClick_Lightning()
    {
        // Release is tried last, so a release is spent only while playing; it fails while one acts
        // or none are left.
        if (m_Lightning == null || LevelManager.m_pInstance.m_GameState != GAME_STATES.STATE_PLAYING || !m_Lightning.Release())
        {
            return;
        }
        // Saved only once, and only after a release has really started.
        if (!GameRunningData.m_pInstance.m_bLightningFirstUsed)
        {
            GameRunningData.m_pInstance.m_bLightningFirstUsed = true;
            ProfileManager.GetInstance().SetBoolProfile(ProfileManager.m_sSaveFile + "LightningFirstUsed", true);
        }
    }

    public void LightningSkill_Small()
    {
        if (m_Lightning != null)
        {
            m_Lightning.OnStrike();
        }
    }

    public void PassiveSkill(GameObject kZombie)
    {
        if (m_Lightning != null)
        {
            m_Lightning.PassiveSkill(kZombie);
        }
    }
}
