/*
 * Tells the player about the buff that is active in the run, once for each of the prisoner, candy
 * and gem buffs, outside survival mode. IsCanResponse picks the buff and stores it in
 * m_CurrentBuffType, and Response reads it back to choose the tip id. The two must run in that
 * order, as HandleMessage does. Messages this link declines go on to LevelEnemyTips.
 */
using UnityEngine;

public class BuffEnemyTip : EnemyTipsBase
{
    private BuffEnemyTip() { }

    private static BuffEnemyTip m_pInstance = null;

    public static BuffEnemyTip GetInstance()
    {
        if (m_pInstance == null)
        {
            m_pInstance = new BuffEnemyTip();
            m_pInstance.m_NextTip = LevelEnemyTips.GetInstance();
        }
        return m_pInstance;
    }

    /// <summary>
    /// Set on every IsCanResponse call that gets past the survival-mode check. It is read only by
    /// Response.
    /// </summary>
    private BUFF_TYPE m_CurrentBuffType;

    protected override bool IsCanResponse(int kLevelId)
    {
        if (GameRunningData.m_pInstance.m_bIsSurvivalMode)
        {
            return false;
        }

        m_CurrentBuffType = GetBuffTypeToShow();

        if (m_CurrentBuffType == BUFF_TYPE.BUFF_NONE)
        {
            return false;
        }

        // The prisoner buff tip is held back on level 16 even when it is otherwise due.
        if (m_CurrentBuffType == BUFF_TYPE.BUFF_PRISONER && kLevelId == 16)
        {
            return false;
        }

        return true;
    }


    protected override void Response()
    {
        // The tip id is the enum value plus 4.
        GameUIController.delegate_ShowTip.Invoke((int)m_CurrentBuffType + 4);
    }

    /// <summary>
    /// Returns the current buff only if it is prisoner, candy or gem and its m_isBuffUsed flag is
    /// still false. A buff already marked used, or any other type, gives BUFF_NONE.
    /// </summary>
    private BUFF_TYPE GetBuffTypeToShow()
    {
        if (GameRunningData.m_pInstance.m_CurrentBuffType == BUFF_TYPE.BUFF_NONE)
        {
            return BUFF_TYPE.BUFF_NONE;
        }
        else if (!GameRunningData.m_pInstance.m_isBuffUsed[(int)BUFF_TYPE.BUFF_PRISONER] && GameRunningData.m_pInstance.m_CurrentBuffType == BUFF_TYPE.BUFF_PRISONER)
        {
            return BUFF_TYPE.BUFF_PRISONER;
        }
        else if (!GameRunningData.m_pInstance.m_isBuffUsed[(int)BUFF_TYPE.BUFF_CANDY] && GameRunningData.m_pInstance.m_CurrentBuffType == BUFF_TYPE.BUFF_CANDY)
        {
            return BUFF_TYPE.BUFF_CANDY;
        }
        else if (!GameRunningData.m_pInstance.m_isBuffUsed[(int)BUFF_TYPE.BUFF_GEM] && GameRunningData.m_pInstance.m_CurrentBuffType == BUFF_TYPE.BUFF_GEM)
        {
            return BUFF_TYPE.BUFF_GEM;
        }
        else
        {
            return BUFF_TYPE.BUFF_NONE;
        }
    }
}
