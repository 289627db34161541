using UnityEngine;

/*
 * One lightning skill at the equipped level, Common.LIGHTNING_UPGRADE_PROPERTY_ADDED[kind, level]:
 * x releases a round, y what one release does (kills, seconds, strikes), z the storm's interval.
 * Release() starts it while releases are left; the counter label shows the releases left and,
 * while one acts, what is left of it.
 */
public abstract class LightningBase
{
    public delegate void Delegate_RefreshLitData(int kFormat, float kLitData);
    public static Delegate_RefreshLitData delegate_RefreshLitData;

    protected Vector3 m_Property;
    protected int m_nLevel;
    protected int m_nLeftTimes;
    protected bool m_bIsReleasing;

    protected LightningBase(LIGHTNING_TYPE kType, int kLevel)
    {
        m_nLevel = kLevel;
        m_Property = Common.LIGHTNING_UPGRADE_PROPERTY_ADDED[(int)kType, kLevel];
        m_nLeftTimes = (int)m_Property.x;
        RefreshLitData(1, m_nLeftTimes);
    }

    public bool Release()
    {
        if (m_bIsReleasing || m_nLeftTimes <= 0)
        {
            return false;
        }
        m_nLeftTimes--;
        m_bIsReleasing = true;
        Begin();
        return true;
    }

    protected abstract void Begin();

    protected void End()
    {
        m_bIsReleasing = false;
        RefreshLitData(1, m_nLeftTimes);
    }

    public virtual void ProcessLogic()
    { }

    // A zombie was struck (LightningMgr.LightningSkill_Small)
    public virtual void OnStrike()
    { }

    // A moving zombie below y 0 (LightningMgr.PassiveSkill)
    public virtual void PassiveSkill(GameObject kZombie)
    { }

    // kFormat 1: a whole number, else seconds; 0 empties the label
    public static void RefreshLitData(int kFormat, float kLitData)
    {
        if (delegate_RefreshLitData != null)
        {
            delegate_RefreshLitData(kFormat, kLitData);
        }
    }
}
