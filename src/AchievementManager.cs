/*
 * Counts the achievements' progress per ACHIEVEMENT_TYPE in GameRunningData, marks each achievement
 * got when its target is reached, and saves.
 */
using UnityEngine;

public class AchievementManager
{
    private static AchievementManager m_pInstance = null;

    public static AchievementManager GetInstance()
    {
        if (m_pInstance == null)
        {
            m_pInstance = new AchievementManager();
        }
        return m_pInstance;
    }

    // Each achievement: { category, target }; its index is its place in m_AchievementIsGot
    private static readonly int[,] ACHIEVEMENTS =
    {
        { (int)ACHIEVEMENT_TYPE.FIRST_BLOOD, 1 },
        { (int)ACHIEVEMENT_TYPE.GIRL, 10 }, { (int)ACHIEVEMENT_TYPE.GIRL, 100 }, { (int)ACHIEVEMENT_TYPE.GIRL, 1000 },
        { (int)ACHIEVEMENT_TYPE.MINER, 10 }, { (int)ACHIEVEMENT_TYPE.MINER, 100 },
        { (int)ACHIEVEMENT_TYPE.PRISONER, 10 }, { (int)ACHIEVEMENT_TYPE.PRISONER, 100 },
        { (int)ACHIEVEMENT_TYPE.GHOST, 10 }, { (int)ACHIEVEMENT_TYPE.GHOST, 100 },
        { (int)ACHIEVEMENT_TYPE.DOG, 10 }, { (int)ACHIEVEMENT_TYPE.DOG, 100 },
        { (int)ACHIEVEMENT_TYPE.SBROTHER, 10 }, { (int)ACHIEVEMENT_TYPE.SBROTHER, 100 },
        { (int)ACHIEVEMENT_TYPE.BUTCHER, 10 }, { (int)ACHIEVEMENT_TYPE.BUTCHER, 100 },
        { (int)ACHIEVEMENT_TYPE.QUEEN, 10 }, { (int)ACHIEVEMENT_TYPE.QUEEN, 100 },
        { (int)ACHIEVEMENT_TYPE.SURVIVAL_KILLED, 100 }, { (int)ACHIEVEMENT_TYPE.SURVIVAL_KILLED, 1000 },
        { (int)ACHIEVEMENT_TYPE.BOMB_USED, 1 }, { (int)ACHIEVEMENT_TYPE.BOMB_USED, 10 },
        { (int)ACHIEVEMENT_TYPE.DOUBLEHP_USED, 1 }, { (int)ACHIEVEMENT_TYPE.DOUBLEHP_USED, 10 },
        { (int)ACHIEVEMENT_TYPE.SLOW_USED, 1 }, { (int)ACHIEVEMENT_TYPE.SLOW_USED, 10 },
        { (int)ACHIEVEMENT_TYPE.INVINCIBLE_CLICKED, 10 }, { (int)ACHIEVEMENT_TYPE.INVINCIBLE_CLICKED, 100 },
        { (int)ACHIEVEMENT_TYPE.FIRE_BALL, 10 }, { (int)ACHIEVEMENT_TYPE.FIRE_BALL, 100 },
        { (int)ACHIEVEMENT_TYPE.PUMPKIN_MAN, 10 }, { (int)ACHIEVEMENT_TYPE.PUMPKIN_MAN, 100 },
        { (int)ACHIEVEMENT_TYPE.MAX_COMBO, 20 }, { (int)ACHIEVEMENT_TYPE.MAX_COMBO, 50 }, { (int)ACHIEVEMENT_TYPE.MAX_COMBO, 100 },
        { (int)ACHIEVEMENT_TYPE.GAME_START, 10 }, { (int)ACHIEVEMENT_TYPE.GAME_START, 100 },
        { (int)ACHIEVEMENT_TYPE.FULL_EVERYDAY_LOGIN, 1 }, { (int)ACHIEVEMENT_TYPE.FULL_EVERYDAY_LOGIN, 5 },
        { (int)ACHIEVEMENT_TYPE.KILL_ALL_ZOMBIE_WITHOUT_FINGER, 1 }, { (int)ACHIEVEMENT_TYPE.KILL_ALL_ZOMBIE_WITHOUT_FINGER, 10 },
        { (int)ACHIEVEMENT_TYPE.STAR, 30 }, { (int)ACHIEVEMENT_TYPE.STAR, 96 }, { (int)ACHIEVEMENT_TYPE.STAR, 288 },
        { (int)ACHIEVEMENT_TYPE.ZOMBIE_KILLED_NUM, 100 }, { (int)ACHIEVEMENT_TYPE.ZOMBIE_KILLED_NUM, 1000 }, { (int)ACHIEVEMENT_TYPE.ZOMBIE_KILLED_NUM, 10000 },
    };

    public int GetAchievementsCount()
    {
        return ACHIEVEMENTS.GetLength(0);
    }

    // Adds kNum to the category's progress; STAR gets the current total of stars, so it keeps the highest.
    public void CountAchData(ACHIEVEMENT_TYPE kType, int kNum)
    {
        GameRunningData d = GameRunningData.m_pInstance;
        int kCategory = (int)kType;
        int progress = d.m_AchievementProgress_Category[kCategory];
        d.m_AchievementProgress_Category[kCategory] = (kType == ACHIEVEMENT_TYPE.STAR) ? Mathf.Max(progress, kNum) : progress + kNum;

        for (int i = 0; i < ACHIEVEMENTS.GetLength(0); i++)
        {
            if (ACHIEVEMENTS[i, 0] == kCategory && d.m_AchievementProgress_Category[kCategory] >= ACHIEVEMENTS[i, 1])
            {
                d.m_AchievementIsGot[i] = true;
            }
        }

        ProfileManager.GetInstance().SaveAchievementInfo();
    }
}
