/*
 * Shows tip 2 the first time a lightning type is active and lightning has not been used yet,
 * outside survival mode. Otherwise the message passes to BombUseTip.
 */
using UnityEngine;

public class LitTip : EnemyTipsBase
{
    private LitTip() { }

    private static LitTip m_pInstance = null;

    public static LitTip GetInstance()
    {
        if (m_pInstance == null)
        {
            m_pInstance = new LitTip();
            m_pInstance.m_NextTip = BombUseTip.GetInstance();
        }
        return m_pInstance;
    }

    protected override bool IsCanResponse(int kLevelId)
    {
        if (GameRunningData.m_pInstance.m_bIsSurvivalMode)
        {
            return false;
        }
        else if (!GameRunningData.m_pInstance.m_bLightningFirstUsed && GameRunningData.m_pInstance.m_CurrentLightningType != LIGHTNING_TYPE.LIGHTNING_NONE)
        {
            return true;
        }

        return false;

    }

    protected override void Response()
    {
        GameUIController.delegate_ShowTip.Invoke(2);
    }
}
