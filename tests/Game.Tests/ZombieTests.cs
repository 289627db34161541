/*
 * Each zombie kind's own behaviour, the fences' skills and the buff zombies, in story level 1.
 * Zombies come from EnemyManager's own spawning (its CreateEnemy, through the pool) and are put
 * where the test needs them; the level's waves are stopped, but in the buff test.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

public class ZombieTests : GameTest
{
    /// <summary>
    /// The enemy manager's list of live zombies; Spawn takes its last entry, and the tests check
    /// that dead zombies are removed from it.
    /// </summary>
    static List<GameObject> Alive { get { return EnemyManager.m_pInstance.m_EnemyAlive; } }

    /// <summary>
    /// Equips the given fence at level 1 before starting story level 1, then disables EnemyManager
    /// so that only Spawn adds zombies.
    /// </summary>
    void StartLevel(FENCE_TYPE fence = FENCE_TYPE.FENCE_PUMPKIN)
    {
        Boot();
        Data.m_CurrentFenceType = fence;
        Data.m_CurrentFenceLevels[(int)fence] = 1;
        PlayLevel(1);
        EnemyManager.m_pInstance.enabled = false;
    }

    // A zombie of the kind made by EnemyManager.CreateEnemy, put at x, y; move2 follows after 0.1 s.
    static ZombieBase Spawn(ENEMY_TYPE type, float x, float y, float speed = -0.5f, MOVE_TYPE move2 = MOVE_TYPE.MOVE_LINE)
    {
        EnemyInfo info = new EnemyInfo();
        // The zombie starts with MOVE_LINE and switches to move2 after 0.1 s; a negative speed
        // lowers y, so -0.4 moves it down 0.4 units a second.
        info.Init(2, 0, type, 0f, MOVE_TYPE.MOVE_LINE, 0.1f, move2, speed);
        // CreateEnemy is not public, so it is called by reflection; the new zombie is read as the
        // last entry in Alive.
        typeof(EnemyManager).GetMethod("CreateEnemy", BindingFlags.NonPublic | BindingFlags.Instance)
            .Invoke(EnemyManager.m_pInstance, new object[] { 2, 0, info });
        GameObject go = Alive[Alive.Count - 1];
        // The position is set after creation, so it replaces wherever CreateEnemy placed the
        // zombie.
        go.transform.position = new Vector3(x, y, 0f);
        return go.GetComponent<ZombieBase>();
    }

    static int ScoreNow { get { return Score.m_pInstance.m_nCurrentScore; } }

    [Theory]
    [InlineData(ENEMY_TYPE.ENEMY_ZOMBIE_MINER)]
    [InlineData(ENEMY_TYPE.ENEMY_ZOMBIE_GHOST)]
    public void MinerAndGhostShrugOffTapsWhileTheirSkillLasts(ENEMY_TYPE type)
    {
        StartLevel();
        ZombieBase z = Spawn(type, 0f, 1.6f);
        // Waits up to 9 s for the skill; a tap during the skill must be shrugged off, while a tap
        // after the zombie returns to moving kills it.
        RunUntil(() => z.m_pState is EnemyStateSkill, 9f);
        Tap(z.transform.position);
        Assert.IsType<EnemyStateSkill>(z.m_pState);
        Assert.Contains(EffectManager.m_pInstance.m_EffectAlive, e => e.GetComponent<InvincibleEffect>() != null && e.activeSelf);
        RunUntil(() => z.m_pState is EnemyStateMove, 2f);
        Tap(z.transform.position);
        Assert.IsType<EnemyStateDead>(z.m_pState);
    }

    [Fact]
    public void DogTurnsAtTheEdgesAndDashesNowAndThen()
    {
        StartLevel();
        // MOVE_CROSS as the second move sends the dog sideways after 0.1 s; a speed of -0.4 gives
        // the 0.4 a second used in the dash check.
        ZombieBase dog = Spawn(ENEMY_TYPE.ENEMY_ZOMBIE_DOG, 0f, 3.4f, -0.4f, MOVE_TYPE.MOVE_CROSS);
        Run(0.3f);
        bool right = dog.m_pState is EnemyStateMoveRight;
        Assert.True(right || dog.m_pState is EnemyStateMoveLeft);
        Assert.True(dog.m_animator.GetBool(right ? "turnRight" : "turnLeft"));
        float x = dog.transform.position.x;
        Run(1f);
        Assert.Equal(right, dog.transform.position.x > x);
        // Waits for a turn to the opposite side that is not part of a dash, which means the dog
        // has reached an edge.
        RunUntil(() => (dog.m_pState is EnemyStateMoveRight) == !right && !(dog.m_pState is EnemyStateSkill), 7f);
        Assert.True(dog.m_animator.GetBool(right ? "turnLeft" : "turnRight"));
        dog.transform.position = new Vector3(dog.transform.position.x, 3f, 0f);
        RunUntil(() => dog.m_pState is EnemyStateSkill, 16f);
        float y = dog.transform.position.y;
        EngineHost.Frame(0.05f);
        Assert.Equal(-0.03f, dog.transform.position.y - y, 3);      // 1.5 x its 0.4 a second
        RunUntil(() => !(dog.m_pState is EnemyStateSkill), 1.2f);
        Assert.True(dog.m_pState is EnemyStateMoveLeft || dog.m_pState is EnemyStateMoveRight);
        y = dog.transform.position.y;
        EngineHost.Frame(0.05f);
        // At walking pace the dog drops 0.4 × 0.05 s = 0.02 in one frame.
        Assert.Equal(-0.02f, dog.transform.position.y - y, 3);
    }

    [Fact]
    public void PrisonerBlastFlingsItsNeighboursOnly()
    {
        StartLevel();
        ZombieBase prisoner = Spawn(ENEMY_TYPE.ENEMY_ZOMBIE_PRISONER, 0f, 0f);
        // The near zombie stands 1 unit from the prisoner, inside the blast; the far one stands
        // 2.4 away, outside it.
        ZombieBase near = Spawn(ENEMY_TYPE.ENEMY_ZOMBIE_GIRL, 1f, 0f);
        ZombieBase far = Spawn(ENEMY_TYPE.ENEMY_ZOMBIE_GIRL, -2.4f, 0f);
        Run(0.1f);
        int score = ScoreNow;
        Tap(prisoner.transform.position);
        Assert.True(ScoreNow > score);
        Run(0.4f);
        Assert.IsType<EnemyStateFly>(near.m_pState);
        // The fling carries the near zombie from x 1 to beyond 1.5.
        Assert.True(near.transform.position.x > 1.5f);
        Assert.IsType<EnemyStateMove>(far.m_pState);
        Run(0.6f);
        // About a second after the tap, the prisoner itself has left the live list.
        Assert.DoesNotContain(prisoner.gameObject, Alive);
    }

    [Fact]
    public void QueenTeleportsThenShootsAFireballAtTheFence()
    {
        StartLevel();
        ZombieBase queen = Spawn(ENEMY_TYPE.ENEMY_QUEUE, 0f, 3f);
        Run(0.7f);
        // The teleport lands on one of four fixed columns spaced 1.2 apart, between y 0.5 and 2.5.
        Assert.Contains(queen.transform.position.x, new[] { -1.2f, 0f, 1.2f, 2.4f });
        Assert.InRange(queen.transform.position.y, 0.5f, 2.5f);
        RunUntil(() => queen.m_pState is EnemyStateAttack, 1f);
        Tap(queen.transform.position);
        Assert.IsType<EnemyStateAttack>(queen.m_pState);
        Assert.Contains(EffectManager.m_pInstance.m_EffectAlive, e => e.GetComponent<InvincibleEffect>() != null && e.activeSelf);
        RunUntil(() => Alive.Exists(e => e.GetComponent<FireBall>() != null), 1f);
        int hp = FenceMgr.m_pInstance.GetCurrentHP();
        // The fireball that reaches the fence takes exactly 2 HP from it.
        RunUntil(() => FenceMgr.m_pInstance.GetCurrentHP() == hp - 2, 3f);
        Assert.IsType<EnemyStateMove>(queen.m_pState);
    }

    [Fact]
    public void ButcherHeldDownIsPushedToDeathLetGoWalksOn()
    {
        StartLevel();
        ZombieButcher held = (ZombieButcher)Spawn(ENEMY_TYPE.ENEMY_ZOMBIE_BUTCHER, -1.2f, 1f);
        ZombieButcher freed = (ZombieButcher)Spawn(ENEMY_TYPE.ENEMY_ZOMBIE_BUTCHER, 1.2f, 1f);
        Run(0.1f);
        // A tap just below the stomach does not kill the butcher; it keeps moving.
        Tap(freed.m_Stomach.transform.position - new Vector3(0f, 0.15f, 0f));
        Assert.IsType<EnemyStateMove>(freed.m_pState);
        // Holding the pointer on the butcher puts it in its skill state, and releasing the pointer
        // or sliding it off returns the butcher to moving.
        EngineHost.MouseDown(Camera.main.WorldToScreenPoint(freed.transform.position));
        Run(0.5f);
        Assert.IsType<EnemyStateSkill>(freed.m_pState);
        EngineHost.MouseUp();
        Run(0.1f);
        Assert.IsType<EnemyStateMove>(freed.m_pState);
        EngineHost.MouseDown(Camera.main.WorldToScreenPoint(freed.transform.position));
        Run(0.2f);
        Assert.IsType<EnemyStateSkill>(freed.m_pState);
        EngineHost.MouseDown(Camera.main.WorldToScreenPoint(new Vector3(0f, -1f, 0f)));   // slides off it
        Run(0.1f);
        Assert.IsType<EnemyStateMove>(freed.m_pState);
        EngineHost.MouseUp();
        Run(0.1f);
        EngineHost.MouseDown(Camera.main.WorldToScreenPoint(held.transform.position));
        Run(0.5f);
        EngineHost.MouseUp();
        Run(0.1f);
        EngineHost.MouseDown(Camera.main.WorldToScreenPoint(held.transform.position));   // the push starts over
        float y = held.transform.position.y;
        Run(1.5f);
        Assert.IsType<EnemyStateSkill>(held.m_pState);
        // While the butcher is held it does not advance, so its y is unchanged after 1.5 s.
        Assert.Equal(y, held.transform.position.y);
        Run(0.6f);
        EngineHost.MouseUp();
        // After a hold of 1.5 + 0.6 = 2.1 s, the butcher is dead when the pointer is released.
        Assert.IsType<EnemyStateDead>(held.m_pState);
    }

    [Fact]
    public void SpringBrotherRisesOnceAndIsRebornWithBothLives()
    {
        StartLevel();
        ZombieBase bro = Spawn(ENEMY_TYPE.ENEMY_ZOMBIE_SPRINGBROTHER, 0f, 1f);
        Run(0.1f);
        Tap(bro.transform.position);
        Assert.IsType<EnemyStateSkill>(bro.m_pState);
        RunUntil(() => bro.m_pState is EnemyStateMove, 2f);
        // After rising, the zombie walks with its second-life animation.
        Assert.True(bro.m_animator.GetBool("moving_02"));
        // its second life spent at the fence, it goes back to the pool
        bro.transform.position = new Vector3(0f, -2.95f, 0f);
        RunUntil(() => !Alive.Contains(bro.gameObject), 2f);
        ZombieBase again;
        // Zombies are spawned far off screen until the pool hands back the same object; the taps
        // below then show that it was reset to two lives.
        do again = Spawn(ENEMY_TYPE.ENEMY_ZOMBIE_SPRINGBROTHER, -100f, 100f);
        while (again != bro);
        bro.transform.position = new Vector3(0f, 1f, 0f);
        Run(0.1f);
        Tap(bro.transform.position);
        Assert.IsType<EnemyStateSkill>(bro.m_pState);
        RunUntil(() => bro.m_pState is EnemyStateMove, 2f);
        Tap(bro.transform.position);
        Assert.IsType<EnemyStateDead>(bro.m_pState);
    }

    [Theory]
    [InlineData(ENEMY_TYPE.ENEMY_PUMPKINMAN, 5, 5, 0)]
    [InlineData(ENEMY_TYPE.ENEMY_ZOMBIE_GEM, 0, 0, 1)]
    public void CurrencyZombiesPayOutWhenKilled(ENEMY_TYPE type, int minCandy, int maxCandy, int gems)
    {
        StartLevel();
        int candy = Data.m_nCandyNums, gem = Data.m_nGemNums;
        ZombieBase z = Spawn(type, 0f, 1f);
        Run(0.1f);
        Tap(z.transform.position);
        // Three seconds allow the death and the payout to finish.
        Run(3f);
        // The pumpkin man pays exactly 5 candy and no gems; the gem zombie pays 1 gem and no
        // candy.
        Assert.InRange(Data.m_nCandyNums - candy, minCandy, maxCandy);
        Assert.Equal(gems, Data.m_nGemNums - gem);
    }

    [Fact]
    public void IronFenceThrowsBackAsManyZombiesAsItsLevelAllows()
    {
        StartLevel(FENCE_TYPE.FENCE_IRON);
        ZombieBase girl = Spawn(ENEMY_TYPE.ENEMY_ZOMBIE_GIRL, 0f, -2.8f);
        RunUntil(() => girl.m_pState is EnemyStateFenceHitBack, 1f);
        Run(1f);
        // Within a second of reaching the fence, the zombie has been thrown back above y -2.
        Assert.True(girl.transform.position.y > -2f);
        RunUntil(() => girl.m_pState is EnemyStateAttack, 5f);     // level 1 throws back one
    }

    [Fact]
    public void DragonFenceKillsZombiesButThrowsTheButcherBack()
    {
        StartLevel(FENCE_TYPE.FENCE_DRAGON);
        ZombieBase girl = Spawn(ENEMY_TYPE.ENEMY_ZOMBIE_GIRL, -1.2f, -2.8f);
        ZombieBase butcher = Spawn(ENEMY_TYPE.ENEMY_ZOMBIE_BUTCHER, 1.2f, -2.8f);
        // At the same fence, the ordinary zombie dies while the butcher is thrown back.
        RunUntil(() => girl.m_pState is EnemyStateFenceHitDead && butcher.m_pState is EnemyStateFenceHitBack, 1f);
        int score = ScoreNow;
        Run(1.1f);
        // A zombie killed by the fence still adds to the score.
        Assert.True(ScoreNow > score);
        Assert.DoesNotContain(girl.gameObject, Alive);
        RunUntil(() => butcher.m_pState is EnemyStateAttack, 5f);     // level 1 stops two
    }

    [Theory]
    [InlineData(BUFF_TYPE.BUFF_PRISONER, typeof(ZombieBomb))]
    [InlineData(BUFF_TYPE.BUFF_CANDY, typeof(ZombieCandy))]
    [InlineData(BUFF_TYPE.BUFF_GEM, typeof(ZombieGem))]
    public void BuffZombieReplacesOneInTheFirstWaveThenComesByItsLevelsChance(BUFF_TYPE buff, Type zombie)
    {
        Boot();
        Data.m_CurrentBuffType = buff;
        Data.m_CurrentBuffLevels[(int)buff] = 0;                    // no chance after the first
        PlayLevel(1);
        SpawnInfo first = EnemyManager.m_pInstance.m_LevelLogicInfo.m_SpawnInfo[0];
        first.m_EnemyInfo[0].m_WaitTime = 1f;                        // its first zombie comes a second late
        RunUntil(() => Alive.Count > 0, 3f);
        // Because the first zombie is held back, Alive holds one fewer than the wave's count.
        Assert.Equal(first.m_EnemyCount - 1, Alive.Count);
        Run(1.1f);
        // After the delay the whole first wave is present, exactly one of them is the buff kind,
        // and the buff is marked as used.
        Assert.Equal(first.m_EnemyCount, Alive.Count);
        Assert.Single(Alive, e => e.GetComponent(zombie) != null);
        Assert.True(Data.m_isBuffUsed[(int)buff]);
        // seen holds the zombies already counted; intersecting it with Alive each frame drops dead
        // ones, so a pooled object reused as a buff zombie counts as a new entry.
        HashSet<GameObject> seen = new HashSet<GameObject>(Alive);
        int entered = 0;
        RunUntil(() => {
            foreach (GameObject e in Alive)
                if (seen.Add(e) && e.GetComponent(zombie) != null)
                    entered++;
            seen.IntersectWith(Alive);
            // Watches new arrivals until wave 4 begins or 60 s pass.
            return LevelManager.m_pInstance.m_nCurrentWave >= 4;
        }, 60f);
        // At buff level 0, no buff zombie arrives after the first wave.
        Assert.Equal(0, entered);
    }
}
