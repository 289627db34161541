using UnityEngine;

/*
 * Per-level data for LevelLogicInfo(level id, waves, formation range, last-wave range, total time).
 * Level L (1..96) plays its own formations: ids L*100 + 0.. are its normal waves, the ids after
 * them its last waves (FormationStaticInfo builds them). Levels get longer and faster as they go:
 * 4 normal waves at level 1 up to 15 at level 96; 1 last wave, 2 from level 20, 3 from level 60;
 * a wave every 8 s at first down to about 4 s. Survival plays 100 waves over "ALL", i.e.
 * m_SurvivalFormationRange: story formations in rising level order.
 */
public static class LevelStaticData
{
    public const int LEVEL_COUNT = 96;
    public const int SURVIVAL_WAVES = 100;
    public const float SURVIVAL_TOTAL_TIME = 500f;              // a wave every 5 s

    // Index level - 1
    public static int[] m_NormalWaveNums;
    public static int[] m_LastWaveNums;
    public static string[] m_FormationRanges;
    public static string[] m_LastFormationRanges;
    public static float[] m_TotalTimes;

    public static int[] m_SurvivalFormationRange;

    public static void Load()
    {
        m_NormalWaveNums = new int[LEVEL_COUNT];
        m_LastWaveNums = new int[LEVEL_COUNT];
        m_FormationRanges = new string[LEVEL_COUNT];
        m_LastFormationRanges = new string[LEVEL_COUNT];
        m_TotalTimes = new float[LEVEL_COUNT];
        for (int i = 0; i < LEVEL_COUNT; i++)
        {
            int nLevel = i + 1;
            int nNormal = 4 + i / 8;
            int nLast = nLevel < 20 ? 1 : (nLevel < 60 ? 2 : 3);
            int nFirst = nLevel * 100;
            m_NormalWaveNums[i] = nNormal;
            m_LastWaveNums[i] = nLast;
            m_FormationRanges[i] = nFirst + "-" + (nFirst + nNormal - 1);
            m_LastFormationRanges[i] = nLast == 1 ? (nFirst + nNormal).ToString() : (nFirst + nNormal) + "-" + (nFirst + nNormal + nLast - 1);
            m_TotalTimes[i] = (nNormal + nLast) * Mathf.Max(4f, 8f - i * 0.04f);
        }

        m_SurvivalFormationRange = new int[SURVIVAL_WAVES];
        for (int i = 0; i < SURVIVAL_WAVES; i++)
        {
            int nLevel = 1 + i * (LEVEL_COUNT - 1) / (SURVIVAL_WAVES - 1);
            m_SurvivalFormationRange[i] = nLevel * 100 + i % m_NormalWaveNums[nLevel - 1];
        }
    }

    public static int GetWaveNum(int kLevelID)
    {
        return m_NormalWaveNums[kLevelID - 1] + m_LastWaveNums[kLevelID - 1];
    }

    // The level set-up's LevelLogicInfo for story level kLevelID (1..96); its m_LevelID is the
    // level's index (kLevelID - 1), as ZombieBase.AttackTrigger reads it
    public static LevelLogicInfo CreateLevelLogicInfo(int kLevelID)
    {
        return new LevelLogicInfo(kLevelID - 1, GetWaveNum(kLevelID), m_FormationRanges[kLevelID - 1], m_LastFormationRanges[kLevelID - 1], m_TotalTimes[kLevelID - 1]);
    }

    // ... and for a survival run
    public static LevelLogicInfo CreateSurvivalLogicInfo()
    {
        return new LevelLogicInfo(0, SURVIVAL_WAVES, "ALL", "Survival", SURVIVAL_TOTAL_TIME);
    }
}
