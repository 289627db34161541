/*
 * Checks the level data that LevelStaticData builds against its own range tables, for story levels
 * 1 to 96 and for the survival list. The helper Ids expands a range string into formation ids, and
 * Enemies flattens a level's waves into enemy types. A third test takes one live zombie in level 1
 * and runs it under three move strategies. Respawn re-initialises that zombie each time and places
 * it at y 3 before the engine is stepped.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class DataTests : GameTest
{
    // Formation ids a range of the level data names ("a-b", "a", comma lists).
    static List<int> Ids(string range)
    {
        List<int> ids = new List<int>();
        foreach (string part in range.Split(','))
        {
            string[] ends = part.Split('-');
            // Each comma part is split on '-', and its first and last pieces give the bounds. So
            // "3-5,8" yields 3, 4, 5, 8, and a lone "7" yields only 7 because both bounds are the
            // same piece. A part with a lower second bound adds nothing.
            for (int i = int.Parse(ends[0]); i <= int.Parse(ends[ends.Length - 1]); i++)
                ids.Add(i);
        }
        return ids;
    }

    static IEnumerable<ENEMY_TYPE> Enemies(LevelLogicInfo info)
    {
        // SelectMany flattens every wave's enemy list, so a type appears once per enemy, not once
        // per wave.
        return info.m_SpawnInfo.SelectMany(s => s.m_EnemyInfo).Select(e => e.m_EnemyType);
    }

    [Fact]
    public void LevelSetUpBuildsTheLevelsWavesWithEachNewEnemyFromItsLevelOn()
    {
        Boot();
        // Index 1 is level 2; rating it lets level 3 be chosen.
        Data.m_LevelRates[1] = 1;
        PlayLevel(3);
        LevelLogicInfo played = LevelManager.m_pInstance.GetLevelLogicInfo();
        Assert.Equal(2, played.m_LevelID);                // level 3's index
        Assert.Contains(ENEMY_TYPE.ENEMY_ZOMBIE_DOG, Enemies(played));

        // NewEnemy_Level maps a level to the enemy it introduces. Inverting it gives each enemy
        // type the first level it may appear in.
        Dictionary<ENEMY_TYPE, int> firstLevel = Data.NewEnemy_Level.ToDictionary(p => p.Value, p => p.Key);
        for (int level = 1; level <= 96; level++)
        {
            LevelLogicInfo info = LevelStaticData.CreateLevelLogicInfo(level);
            // The order checks below run on the list after ChangeSpawnOrder: normal waves first,
            // then the last waves.
            info.ChangeSpawnOrder();
            SpawnInfo[] normal = info.m_SpawnInfo.Where(s => s.m_WaveType == WAVE_TYPE.WAVE_NORMAL).ToArray();
            SpawnInfo[] last = info.m_SpawnInfo.Where(s => s.m_WaveType == WAVE_TYPE.WAVE_LAST).ToArray();
            Assert.Equal(info.m_EnemySpawnNum, normal.Length + last.Length);
            // Normal waves are compared as sorted ids, so their order is free; the last waves must
            // match the range table in exact order.
            Assert.Equal(Ids(LevelStaticData.m_FormationRanges[level - 1]).OrderBy(i => i), normal.Select(s => s.m_Formation.m_FormationID).OrderBy(i => i));
            Assert.Equal(Ids(LevelStaticData.m_LastFormationRanges[level - 1]), last.Select(s => s.m_Formation.m_FormationID));
            Assert.All(info.m_SpawnInfo.Take(normal.Length), s => Assert.Equal(WAVE_TYPE.WAVE_NORMAL, s.m_WaveType));
            foreach (SpawnInfo wave in info.m_SpawnInfo)
            {
                Assert.Equal(wave.m_Formation.m_EnemyInfo.Length, wave.m_EnemyCount);
                Assert.Equal(wave.m_Formation.m_EnemyInfo[0].m_x, wave.m_EnemyInfo[0].m_x);
                // The enemy's speed is the wave speed plus the formation enemy's own speed. For
                // example, a wave at 0.2 with a formation enemy at 0.5 must give 0.7, to 4
                // decimals.
                Assert.Equal(wave.m_WaveMoveSpeed + wave.m_Formation.m_EnemyInfo[0].m_MoveSpeed, wave.m_EnemyInfo[0].m_MoveSpeed, 4);
            }
            foreach (ENEMY_TYPE kind in Enemies(info))
                Assert.True(!firstLevel.ContainsKey(kind) || firstLevel[kind] <= level, kind + " before its level, in " + level);
            ENEMY_TYPE newEnemy;
            if (Data.NewEnemy_Level.TryGetValue(level, out newEnemy) && newEnemy != ENEMY_TYPE.ENEMY_NONE)
                Assert.Contains(newEnemy, Enemies(info));
        }
    }

    [Fact]
    public void SurvivalPlaysItsHundredFormationsInRisingBlocksOfFive()
    {
        Boot();
        LevelLogicInfo info = LevelStaticData.CreateSurvivalLogicInfo();
        Assert.Equal(100, info.GetNormalListCount());
        Assert.Equal(100, info.m_SpawnInfo.Length);
        for (int wave = 0; wave < 100; wave++)
        {
            Assert.Equal(WAVE_TYPE.WAVE_NORMAL, info.m_SpawnInfo[wave].m_WaveType);
            // Integer division rounds down to the block's first wave. Wave 13 gives 13 / 5 * 5 =
            // 10, so its formation must be one of range entries 10 to 14.
            int block = wave / 5 * 5;
            Assert.Contains(info.m_SpawnInfo[wave].m_Formation.m_FormationID, LevelStaticData.m_SurvivalFormationRange.Skip(block).Take(5));
        }
    }

    // A level-1 zombie re-set, as EnemyManager spawns one, with kMove (and kMove as its second move too).
    static ZombieBase Respawn(ZombieBase zombie, MOVE_TYPE kMove, float x)
    {
        EnemyInfo info = new EnemyInfo();
        info.Init(0, 0, zombie.m_EnemyType, 0f, kMove, 100f, kMove, -0.5f);
        zombie.SendMessage("InitEnemyMove", info);
        zombie.SendMessage("MSG_REBORN", kMove);
        // The position is set after both messages, so the zombie always starts this run at the
        // given x and at y 3.
        zombie.transform.position = new Vector3(x, 3f, 0f);
        return zombie;
    }

    [Fact]
    public void ZombiesWalkDownUnderEachStrategyAndTheCrossingOneTurnsAtTheEdge()
    {
        Boot();
        PlayLevel(1);
        RunUntil(() => EnemyManager.m_pInstance.m_EnemyAlive.Count > 0, 10f);
        ZombieBase zombie = EnemyManager.m_pInstance.m_EnemyAlive[0].GetComponent<ZombieBase>();

        Respawn(zombie, MOVE_TYPE.MOVE_LINE, 0f);
        Run(1f);
        // Line move: x stays at 0, and one second takes y from 3 to about 2.5.
        Assert.Equal(0f, zombie.transform.position.x, 3);
        Assert.InRange(zombie.transform.position.y, 2.4f, 2.6f);

        Respawn(zombie, MOVE_TYPE.MOVE_CONFUSION, 0f);
        Run(2f);
        // Confusion move: over two seconds y falls only to about 2, and x may wander within ±0.81.
        Assert.InRange(zombie.transform.position.y, 1.9f, 2.1f);
        Assert.InRange(zombie.transform.position.x, -0.81f, 0.81f);

        Respawn(zombie, MOVE_TYPE.MOVE_CROSS, 0f);
        // The sign of the x speed tells which side the zombie heads for. Putting it at 2.3 on that
        // side makes it reach the edge almost at once.
        int outward = System.Math.Sign(zombie.m_MoveStrategy.GetBasicMoveSpeedX());
        zombie.transform.position = new Vector3(outward * 2.3f, 3f, 0f);
        Run(0.5f);
        // Half a second later the x speed has turned sign, and the zombie is back inside 2.3 and
        // lower than where it started.
        Assert.Equal(-outward, System.Math.Sign(zombie.m_MoveStrategy.GetBasicMoveSpeedX()));
        Assert.True(outward * zombie.transform.position.x < 2.3f);
        Assert.True(zombie.transform.position.y < 3f);
    }
}
