using UnityEngine;
using System.Collections.Generic;

/*
 * The formations. Id L*100 + w is wave w of story level L (LevelStaticData: the normal waves
 * first, then the last waves). Each is built by a fixed rule, the same on every run
 * (System.Random seeded with the id):
 * - 2 + L/12 + w%3 enemies (3 more in a last wave), on distinct lane/row slots of
 *   Common.ENEMY_POS_X/Y; from level 10 every fourth wave takes random lanes (SPAWN_TYPE_RANDOM);
 * - mostly girls; every enemy already introduced (NEW_ENEMY_LEVELS, as in
 *   GameRunningData.NewEnemy_Level) is put into one of the level's normal waves, and the other
 *   places go to introduced enemies with a chance growing with the level; at most one queen and
 *   one butcher a formation; nothing appears before its level;
 * - dogs (half of them) and prisoners walk across the lanes (MOVE_CROSS); from level 30 a quarter
 *   of the others turn to MOVE_CONFUSION after the wave's change time;
 * - speed added to the wave's: the kind's own, plus 0.0025 per level (faster downwards).
 */
public partial class FormationStaticInfo
{
    static FormationStaticInfo m_pInstance = null;

    static readonly ENEMY_TYPE[] NEW_ENEMIES =
    {
        ENEMY_TYPE.ENEMY_ZOMBIE_DOG, ENEMY_TYPE.ENEMY_PUMPKINMAN, ENEMY_TYPE.ENEMY_ZOMBIE_MINER, ENEMY_TYPE.ENEMY_ZOMBIE_GHOST,
        ENEMY_TYPE.ENEMY_ZOMBIE_PRISONER, ENEMY_TYPE.ENEMY_QUEUE, ENEMY_TYPE.ENEMY_ZOMBIE_BUTCHER, ENEMY_TYPE.ENEMY_ZOMBIE_SPRINGBROTHER,
    };
    static readonly int[] NEW_ENEMY_LEVELS = { 3, 5, 9, 13, 16, 18, 22, 26 };

    // Speed added for each ENEMY_TYPE (negative is faster)
    static readonly float[] ENEMY_SPEED = { 0f, 0f, 0f, -0.05f, 0f, 0f, 0.15f, 0f, 0f, -0.1f, 0.05f, 0f };

    public static FormationStaticInfo GetInstance()
    {
        if (m_pInstance == null)
        {
            m_pInstance = new FormationStaticInfo();
        }
        return m_pInstance;
    }

    // Builds every formation the levels' ranges name (LevelStaticData.Load first)
    public void Load()
    {
        m_FormationInfoMap = new Dictionary<int, Formation>();
        for (int nLevel = 1; nLevel <= LevelStaticData.LEVEL_COUNT; nLevel++)
        {
            for (int nWave = 0; nWave < LevelStaticData.GetWaveNum(nLevel); nWave++)
            {
                int nID = nLevel * 100 + nWave;
                m_FormationInfoMap[nID] = BuildFormation(nID, nLevel, nWave, LevelStaticData.m_NormalWaveNums[nLevel - 1]);
            }
        }
    }

    static Formation BuildFormation(int kID, int kLevel, int kWave, int kNormalWaves)
    {
        System.Random kRand = new System.Random(kID);
        int nCount = 2 + kLevel / 12 + kWave % 3 + (kWave >= kNormalWaves ? 3 : 0);

        List<ENEMY_TYPE> kUnlocked = new List<ENEMY_TYPE>();
        for (int i = 0; i < NEW_ENEMIES.Length; i++)
        {
            if (NEW_ENEMY_LEVELS[i] <= kLevel)
                kUnlocked.Add(NEW_ENEMIES[i]);
        }

        // Each introduced enemy in one normal wave, then the rest
        List<ENEMY_TYPE> kTypes = new List<ENEMY_TYPE>();
        for (int i = 0; i < kUnlocked.Count; i++)
        {
            if (kWave < kNormalWaves && i % kNormalWaves == kWave)
                kTypes.Add(kUnlocked[i]);
        }
        float fSpecial = Mathf.Min(0.1f + kLevel * 0.006f, 0.6f);
        while (kTypes.Count < nCount)
        {
            ENEMY_TYPE kType = ENEMY_TYPE.ENEMY_ZOMBIE_GIRL;
            if (kUnlocked.Count > 0 && kRand.NextDouble() < fSpecial)
                kType = kUnlocked[kRand.Next(kUnlocked.Count)];
            if ((kType == ENEMY_TYPE.ENEMY_QUEUE || kType == ENEMY_TYPE.ENEMY_ZOMBIE_BUTCHER) && kTypes.Contains(kType))
                kType = ENEMY_TYPE.ENEMY_ZOMBIE_GIRL;
            kTypes.Add(kType);
        }

        // Distinct slots: lane = slot % lanes, row = slot / lanes
        int nLanes = Common.ENEMY_POS_X.Length;
        int[] kSlots = new int[nLanes * Common.ENEMY_POS_Y.Length];
        for (int i = 0; i < kSlots.Length; i++)
            kSlots[i] = i;
        for (int i = kSlots.Length - 1; i > 0; i--)
        {
            int j = kRand.Next(i + 1);
            int nTemp = kSlots[i];
            kSlots[i] = kSlots[j];
            kSlots[j] = nTemp;
        }
        bool bRandomLane = kLevel >= 10 && kWave % 4 == 3;

        Formation kFormation = new Formation();
        kFormation.m_FormationID = kID;
        kFormation.m_EnemyInfo = new EnemyInfo[nCount];
        for (int i = 0; i < nCount; i++)
        {
            ENEMY_TYPE kType = kTypes[i];
            MOVE_TYPE kMove = MOVE_TYPE.MOVE_LINE;
            if (kType == ENEMY_TYPE.ENEMY_ZOMBIE_PRISONER || (kType == ENEMY_TYPE.ENEMY_ZOMBIE_DOG && kRand.Next(2) == 0))
                kMove = MOVE_TYPE.MOVE_CROSS;
            MOVE_TYPE kMove2 = kMove;
            if (kMove == MOVE_TYPE.MOVE_LINE && kLevel >= 30 && kRand.Next(4) == 0)
                kMove2 = MOVE_TYPE.MOVE_CONFUSION;
            int nX = bRandomLane ? Common.SPAWN_TYPE_RANDOM : kSlots[i] % nLanes;
            float fSpeed = ENEMY_SPEED[(int)kType] - 0.0025f * (kLevel - 1);

            kFormation.m_EnemyInfo[i] = new EnemyInfo();
            kFormation.m_EnemyInfo[i].Init(nX, kSlots[i] / nLanes, kType, 0f, kMove, 0f, kMove2, fSpeed);
        }
        return kFormation;
    }
}
