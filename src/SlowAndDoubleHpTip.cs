/*
 * Last link of the tip chain. It shows tip 20 on level 4 when the slow-and-double-HP feature has
 * not been used, outside survival mode.
 */
using UnityEngine;

public class SlowAndDoubleHpTip : EnemyTipsBase
{

    private SlowAndDoubleHpTip() { }

    private static SlowAndDoubleHpTip m_pInstance = null;

    public static SlowAndDoubleHpTip GetInstance()
    {
        if (m_pInstance == null)
        {
            m_pInstance = new SlowAndDoubleHpTip();
            // A null next link makes a decline here call HandleWithTheEnd, which restores play.
            m_pInstance.m_NextTip = null;
        }
        return m_pInstance;
    }

    protected override bool IsCanResponse(int kLevelId)
    {
        if (GameRunningData.m_pInstance.m_bIsSurvivalMode)
        {
            return false;
        }

        if (!GameRunningData.m_pInstance.m_bSlowAndDoubleHPFirstUsed && kLevelId == 4)
        {
            return true;
        }

        return false;

    }

    protected override void Response()
    {
        GameUIController.delegate_ShowTip.Invoke(20);
    }
}
