using UnityEngine;

// Thunder storm: while released, a zombie moving below y 0 is struck every z seconds, with the
// passive lightning effect, until y zombies are struck.
public class LightningStorm : LightningBase
{
    int m_nLeftStrike;
    float m_fTimer;

    public LightningStorm(int kLevel) : base(LIGHTNING_TYPE.LIGHTNING_STORM, kLevel)
    {
    }

    protected override void Begin()
    {
        m_nLeftStrike = (int)m_Property.y;
        m_fTimer = m_Property.z;            // the first strike at once
        RefreshLitData(1, m_nLeftStrike);
    }

    public override void ProcessLogic()
    {
        if (m_bIsReleasing)
        {
            m_fTimer += Time.deltaTime;
        }
    }

    public override void PassiveSkill(GameObject kZombie)
    {
        if (!m_bIsReleasing || m_fTimer < m_Property.z)
        {
            return;
        }
        m_fTimer = 0;
        EffectManager.m_pInstance.PlayPassiveLitEffect(kZombie.transform.position);
        kZombie.GetComponent<ZombieBase>().ChangeState(ENEMY_STATE.STATE_LIGHTNING);
    }

    public override void OnStrike()
    {
        if (!m_bIsReleasing)
        {
            return;
        }
        m_nLeftStrike--;
        RefreshLitData(1, m_nLeftStrike);
        if (m_nLeftStrike <= 0)
        {
            End();
        }
    }
}
