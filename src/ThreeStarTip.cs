/*
 * First link of the tip chain. It sets the time scale to 0, then shows tip 1 while the first entry
 * of m_LevelRates is 0, outside survival mode. Otherwise the message passes to LitTip.
 */
using UnityEngine;

public class ThreeStarTip : EnemyTipsBase
{
    private ThreeStarTip() { }

    private static ThreeStarTip m_pInstance = null;

    public static ThreeStarTip GetInstance()
    {
        if (m_pInstance == null)
        {
            m_pInstance = new ThreeStarTip();
            m_pInstance.SetNextTip(LitTip.GetInstance());
        }
        return m_pInstance;
    }
    protected override bool IsCanResponse(int kLevelId)
    {
        // The pause happens before any check, so it applies even in survival mode or when this
        // link declines. The chain's end resets it to 1.
        TimeScaleToos.SetTimeScale(0);


        if (GameRunningData.m_pInstance.m_bIsSurvivalMode)
        {
            return false;
        }

        int nLevel1Star= GameRunningData.m_pInstance.m_LevelRates[0];
        if (nLevel1Star == 0)
        {
            return true;
        }

        return false;

    }

    protected override void Response()
    {
        GameUIController.delegate_ShowTip.Invoke(1);
    }
}
