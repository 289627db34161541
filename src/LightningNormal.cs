// Lightning: while released, every zombie that comes below Common.LIGHTNING_POS_Y_MAX[level] is
// struck (ZombieBase.MoveToLightning) until y zombies are killed.
public class LightningNormal : LightningBase
{
    int m_nLeftKill;

    public LightningNormal(int kLevel) : base(LIGHTNING_TYPE.LIGHTNING_NORMAL, kLevel)
    {
    }

    protected override void Begin()
    {
        m_nLeftKill = (int)m_Property.y;
        LightningMgr.m_pInstance.m_bIsLightningActive = true;
        RefreshLitData(1, m_nLeftKill);
    }

    public override void OnStrike()
    {
        if (!m_bIsReleasing)
        {
            return;
        }
        m_nLeftKill--;
        RefreshLitData(1, m_nLeftKill);
        if (m_nLeftKill <= 0)
        {
            LightningMgr.m_pInstance.m_bIsLightningActive = false;
            End();
        }
    }
}
