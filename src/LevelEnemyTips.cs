/*
 * Shows a new-enemy tip on levels whose ids are keys in NewEnemy_Level, outside survival mode.
 * Response maps the level id stored by HandleMessage to tip ids 7 to 15. Other levels pass on to
 * LoseTimesTip.
 */
using UnityEngine;

public class LevelEnemyTips : EnemyTipsBase
{
    private LevelEnemyTips() { }

    private static LevelEnemyTips m_pInstance = null;

    public static LevelEnemyTips GetInstance()
    {
        if (m_pInstance == null)
        {
            m_pInstance = new LevelEnemyTips();
            m_pInstance.m_NextTip = LoseTimesTip.GetInstance();
        }
        return m_pInstance;
    }
    protected override bool IsCanResponse(int kLevelId)
    {
        if (GameRunningData.m_pInstance.m_bIsSurvivalMode)
        {
            return false;
        }

        // Only the presence of the key is checked; its value is not read here.
        if (GameRunningData.m_pInstance.NewEnemy_Level.ContainsKey(kLevelId))
        {
            return true;
        }

        return false;

    }

    protected override void Response()
    {
        // Only nine level ids have a tip. For example, level 5 gives 9 and level 26 gives 15. A
        // NewEnemy_Level key outside these falls to default and shows nothing.
        switch (m_nLevelId)
        {
            case 1:
                GameUIController.delegate_ShowTip.Invoke(7);
                break;
            case 3:
                GameUIController.delegate_ShowTip.Invoke(8);
                break;
            case 5:
                GameUIController.delegate_ShowTip.Invoke(9);
                break;
            case 9:
                GameUIController.delegate_ShowTip.Invoke(10);
                break;
            case 13:
                GameUIController.delegate_ShowTip.Invoke(11);
                break;
            case 16:
                GameUIController.delegate_ShowTip.Invoke(12);
                break;
            case 18:
                GameUIController.delegate_ShowTip.Invoke(13);
                break;
            case 22:
                GameUIController.delegate_ShowTip.Invoke(14);
                break;
            case 26:
                GameUIController.delegate_ShowTip.Invoke(15);
                break;
            default:
                break;
        }
    }
}
