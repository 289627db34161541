/*
 * Shows tip 3 when the bomb item has never been used and the player holds a non-zero count of it,
 * outside survival mode. Otherwise the message passes to BuffEnemyTip.
 */
using UnityEngine;

public class BombUseTip : EnemyTipsBase
{


    private BombUseTip() { }

    private static BombUseTip m_pInstance = null;

    public static BombUseTip GetInstance()
    {
        if (m_pInstance == null)
        {
            m_pInstance = new BombUseTip();
            // Getting this link also creates the next one. The chain is therefore built lazily
            // from whichever link is requested first.
            m_pInstance.m_NextTip = BuffEnemyTip.GetInstance();
        }
        return m_pInstance;
    }



    protected override bool IsCanResponse(int kLevelId)
    {
        if (GameRunningData.m_pInstance.m_bIsSurvivalMode)
        {
            return false;
        }
        else if (!GameRunningData.m_pInstance.m_bBombItemFirstUsed && GameRunningData.m_pInstance.m_ItemNums[(int)ITEM_TYPE.ITEM_BOMB] != 0)
        {
            return true;
        }

        return false;
    }


    protected override void Response()
    {
        GameUIController.delegate_ShowTip.Invoke(3);
    }
}
