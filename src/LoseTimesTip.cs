/*
 * Shows a tip based on how many times the player has lost, outside survival mode. Loss counts 2,
 * 6, 10 and so on show tip 16. Counts 3, 7, 11 and so on show a random tip from 17 to 19. Other
 * counts pass on to SlowAndDoubleHpTip.
 */
using UnityEngine;

public class LoseTimesTip : EnemyTipsBase
{
    private LoseTimesTip() { }

    private static LoseTimesTip m_pInstance = null;

    public static LoseTimesTip GetInstance()
    {
        if (m_pInstance == null)
        {
            m_pInstance = new LoseTimesTip();
            m_pInstance.m_NextTip = SlowAndDoubleHpTip.GetInstance();
        }
        return m_pInstance;
    }
    protected override bool IsCanResponse(int kLevelId)
    {
        if (GameRunningData.m_pInstance.m_bIsSurvivalMode)
        {
            return false;
        }

        int nLoseTimes = GameRunningData.m_pInstance.m_nLoseTimes;
        // Matches counts of 2 or 3 modulo 4. For example, with 6, (6-2)%4 is 0. With 1, (1-3)%4 is
        // -2 in C#, so counts 0, 1, 4 and 5 fall through.
        if ((nLoseTimes - 2) % 4 == 0 || (nLoseTimes - 3) % 4 == 0)
        {
            return true;
        }

        return false;

    }

    protected override void Response()
    {
        int nLoseTimes = GameRunningData.m_pInstance.m_nLoseTimes;
        if ((nLoseTimes - 2) % 4 == 0)
        {
            GameUIController.delegate_ShowTip.Invoke(16);
        }
        else if ((nLoseTimes - 3) % 4 == 0)
        {
            // Reseeds Unity's global random from a new Guid hash. This affects every later Random
            // call in the game.
            UnityEngine.Random.seed = System.Guid.NewGuid().GetHashCode();
            // The integer Range excludes its max, so this gives 0, 1 or 2 and the tip id 17, 18 or
            // 19.
            GameUIController.delegate_ShowTip.Invoke(UnityEngine.Random.Range(0, 3) + 17);
        }
    }
}
