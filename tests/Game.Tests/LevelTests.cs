using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// A round in the Game scene: taps, score and combo, win and loss, survival, items, lightning, drops.
public class LevelTests : GameTest
{
    static GameUIController UI { get { return Get<GameUIController>(); } }

    static ENEMY_STATE State(ZombieBase z)
    {
        return z.m_pState.GetEnemyState();
    }

    // The walking zombies already on screen.
    static List<ZombieBase> Walking()
    {
        return EnemyManager.m_pInstance.m_EnemyAlive.Select(go => go.GetComponent<ZombieBase>())
            .Where(z => z.m_pState != null && State(z) == ENEMY_STATE.STATE_MOVE && z.transform.position.y < 3.5f).ToList();
    }

    // The next walking zombie that meets the condition; null once the round is over.
    static ZombieBase NextZombie(Func<ZombieBase, bool> where = null)
    {
        ZombieBase found = null;
        RunUntil(() => Data.m_GameState != GAME_STATES.STATE_PLAYING
            || (found = Walking().FirstOrDefault(z => where == null || where(z))) != null, 60f);
        return found;
    }

    // Taps until that zombie is dead: a nearer zombie walking over it takes a tap first.
    static void Kill(ZombieBase z)
    {
        for (int i = 0; i < 10 && State(z) != ENEMY_STATE.STATE_DEAD; i++)
            Tap(z.transform.position);
    }

    static List<ComboEffect> ComboEffects()
    {
        return EffectManager.m_pInstance.m_EffectAlive.Where(e => e.activeSelf)
            .Select(e => e.GetComponent<ComboEffect>()).Where(c => c != null).ToList();
    }

    [Fact]
    public void TappedZombieDiesAndScoresAComboGrowsAndABackgroundTapResetsIt()
    {
        Boot();
        PlayLevel(1);
        ZombieBase first = NextZombie();
        Kill(first);
        Assert.Equal(ENEMY_STATE.STATE_DEAD, State(first));
        Assert.Equal("分数 100", Score.m_pInstance.m_PlayingScoreLabel.text);
        Assert.Empty(ComboEffects());                       // one kill is no combo yet

        Kill(NextZombie());
        Assert.Equal(2, Score.m_pInstance.m_nComboCount);
        Assert.Equal("2", Assert.Single(ComboEffects()).m_ComboCountLbl.text);
        Run(2.5f);
        Assert.DoesNotContain(first.gameObject, EnemyManager.m_pInstance.m_EnemyAlive);
        Assert.Contains(first.gameObject, EnemyManager.m_pInstance.m_EnemyDeadPool);
        Assert.Empty(ComboEffects());

        Tap(new Vector3(1.8f, 3.9f, 0f));                   // between the lanes: the background
        Assert.Equal(0, Score.m_pInstance.m_nComboCount);
        Kill(NextZombie());
        Assert.Equal(1, Score.m_pInstance.m_nComboCount);
        Assert.Empty(ComboEffects());
        Assert.Equal("分数 300", Score.m_pInstance.m_PlayingScoreLabel.text);
    }

    [Fact]
    public void ClearingEveryWaveWinsWithStarsRewardsAndSavedProgress()
    {
        Boot();
        PlayLevel(1);
        SpawnInfo[] waves = EnemyManager.m_pInstance.m_LevelLogicInfo.m_SpawnInfo;
        waves[waves.Length - 1].m_EnemyInfo[0].m_WaitTime = 20f;    // one of the last wave comes late
        int candy = Data.m_nCandyNums, gem = Data.m_nGemNums;
        for (ZombieBase z = NextZombie(); z != null; z = NextZombie())
            Kill(z);
        Assert.Equal(GAME_STATES.STATE_WIN, Data.m_GameState);
        Assert.Empty(EnemyManager.m_pInstance.m_TimerList);            // not won before it came
        int score = Score.m_pInstance.m_nCurrentScore;
        Run(3f);

        Assert.True(UI.m_GameWinWindow.activeSelf);
        Assert.True(UI.m_Star_Middle.activeSelf && UI.m_Star_Right.activeSelf);   // fence whole, long combo
        Assert.Equal(score.ToString(), UI.m_ScoreLable.text);
        Assert.True(UI.m_NewHighScore.activeSelf);
        Assert.Equal(candy + 3 * 30, Data.m_nCandyNums);     // candy a star, a gem for the first three
        Assert.Equal(gem + 1, Data.m_nGemNums);
        Assert.Equal("+90", UI.m_AwardCandy_Added.text);
        Assert.Equal("+1", UI.m_AwardGem_Added.text);

        Restart();
        Assert.Equal(3, Data.m_LevelRates[0]);
        Assert.Equal(score, Data.m_LevelGrades[0]);
        Assert.Equal(candy + 90, Data.m_nCandyNums);
        Get<MainGameUIController>().Open_StoryModeWindow();
        Get<MainGameUIController>().OnClick_SelectLevel(2);
        Run(0.1f);
        Assert.Equal("Game", Application.loadedLevelName);
        Assert.Equal(2, Data.m_nCurrentSelectLevel);
    }

    [Fact]
    public void BrokenFenceLosesAndTakesTheRoundsCandyBack()
    {
        Boot();
        Data.m_CurrentBuffType = BUFF_TYPE.BUFF_CANDY;      // its first wave brings a candy zombie
        PlayLevel(1);
        int candy = Data.m_nCandyNums;
        Kill(NextZombie(z => z.m_EnemyType == ENEMY_TYPE.ENEMY_ZOMBIE_CANDY));
        RunUntil(() => Data.m_nCandyNums > candy, 5f);
        RunUntil(() => UI.m_GameOverWindow.activeSelf, 120f); // the others break the fence
        // the fence's damage showed its wood splinters, which went back to the pool once played
        Assert.Contains(EffectManager.m_pInstance.m_EffectDeadPool, e => e.GetComponent<WoodParticleEffect>() != null);

        Assert.Equal(GAME_STATES.STATE_LOSE, Data.m_GameState);
        Assert.Equal(candy, Data.m_nCandyNums);
        Assert.Equal(1, Data.m_nLoseTimes);
        UI.OnClick_SelectLevel_Pause();
        Run(0.5f);
        Assert.Equal("Main", Application.loadedLevelName);
        Restart();
        Assert.Equal(candy, Data.m_nCandyNums);
    }

    [Fact]
    public void CandyZombieDropsFlyToTheCandyCounterAndAreAdded()
    {
        Boot();
        Data.m_CurrentBuffType = BUFF_TYPE.BUFF_CANDY;
        PlayLevel(1);
        int candy = Data.m_nCandyNums;
        Kill(NextZombie(z => z.m_EnemyType == ENEMY_TYPE.ENEMY_ZOMBIE_CANDY));
        int drops = DropItemManager.m_pInstance.m_DropItemAlive.Count;
        Assert.InRange(drops, 6, 11);
        RunUntil(() => DropItemManager.m_pInstance.m_DropItemAlive.Count == 0, 10f);
        Assert.Equal(candy + 3 * drops, Data.m_nCandyNums);
        Assert.Equal("X " + Data.m_nCandyNums, UI.m_CandyNums.text);
    }

    [Fact]
    public void SurvivalRunCountsItsWavesSpeedsUpAndSavesItsRecords()
    {
        Boot();
        Data.m_LevelRates[23] = 1;                          // level 24 cleared: survival is open
        Get<EveryDayUIController>().OnClick_PlayGameToEveryDayLoginWin();
        Get<EveryDayUIController>().OnClick_GetLoginReward();
        Get<MainGameUIController>().OnClick_SelecetSurvivalMode();
        Run(0.1f);
        CloseTips();
        Kill(NextZombie());
        Kill(NextZombie());
        int score = Score.m_pInstance.m_nCurrentScore;
        EnemyManager enemies = EnemyManager.m_pInstance;
        Assert.Equal("第 " + enemies.m_nCurrentSpawnCounterShownInSurive + "波", UI.m_PlayingLevelLabel.text);

        Assert.False(Named("m_ProgressBar").activeSelf);    // no level progress in survival
        FenceMgr.m_pInstance.AddHP(1000000);                // a fence that holds through 100 waves
        RunUntil(() => enemies.m_EnemySpeedAddedRate > 1f, 600f);
        Assert.Equal(1.5f, enemies.m_EnemySpeedAddedRate);
        Assert.Equal("第 100波", UI.m_PlayingLevelLabel.text);

        FenceMgr.m_pInstance.AddHP(1 - FenceMgr.m_pInstance.GetCurrentHP());   // the next blow breaks it
        RunUntil(() => UI.m_SurviveOverWindow.activeSelf, 30f);
        int waves = enemies.m_nCurrentSpawnCounterShownInSurive - 1;
        Assert.Equal("第 " + waves + " 波", UI.m_CurrentSurviveWave.text);
        Assert.Equal("2", UI.m_MaxCombo_Survive.text);

        Restart();
        Assert.Equal(waves, Data.m_nSurviveMaxWave);
        Assert.Equal(2, Data.m_nSurviveMaxCombo);
        Assert.Equal(score, Data.m_nSurviveMaxScore);
    }

    [Fact]
    public void BombSlowDownAndDoubleHpItemsEachDoTheirJobOnce()
    {
        Boot();
        Data.m_LevelRates[2] = 1;                           // from level 4 the item buttons show
        ItemStore.GetInstance().AddItemNum(ITEM_TYPE.ITEM_BOMB, 2);
        ItemStore.GetInstance().AddItemNum(ITEM_TYPE.ITEM_SLOW, 1);
        ItemStore.GetInstance().AddItemNum(ITEM_TYPE.ITEM_ALCHEMY, 1);
        PlayLevel(4);
        Run(0.2f);
        Assert.Equal("2", UI.m_BombItemNums.text);
        Assert.Equal("1", UI.m_SlowDownItemNum.text);
        Assert.Equal("1", UI.m_DobleHPItemNum.text);

        int hp = FenceMgr.m_pInstance.GetCurrentHP();
        UI.OnClick_DoubleHP();
        UI.OnClick_DoubleHP();
        Assert.Equal(2 * hp, FenceMgr.m_pInstance.GetCurrentHP());
        Assert.Equal("", UI.m_DobleHPItemNum.text);

        // Zombies set off after the slow-down walk at 2/3 of their wave's speed
        float[] speeds = LevelManager.m_pInstance.m_LevelLogicInfo.m_SpawnInfo.Take(LevelManager.m_pInstance.m_LevelLogicInfo.m_EnemySpawnNum)
            .SelectMany(w => w.m_EnemyInfo.Take(w.m_EnemyCount)).Select(e => e.m_MoveSpeed).ToArray();
        Assert.Contains(NextZombie().m_MoveStrategy.GetBasicMoveSpeed(), speeds);
        List<GameObject> before = EnemyManager.m_pInstance.m_EnemyAlive.ToList();
        UI.OnClick_SlowDown();
        UI.OnClick_SlowDown();
        Assert.Equal(0, ItemStore.GetInstance().GetLeftItemNum(ITEM_TYPE.ITEM_SLOW));
        Assert.Equal("", UI.m_SlowDownItemNum.text);
        float slowed = NextZombie(z => !before.Contains(z.gameObject)).m_MoveStrategy.GetBasicMoveSpeed();
        Assert.Contains(speeds, v => Math.Abs(v * 0.6667f - slowed) < 1e-4f);

        // Pressed in the frame after a wave is made: its zombies start first, then all are bombed
        RunUntil(() => EnemyManager.m_pInstance.m_EnemyAlive.Exists(z => z.GetComponent<ZombieBase>().m_pState == null), 30f);
        List<ZombieBase> walking = EnemyManager.m_pInstance.m_EnemyAlive.Select(go => go.GetComponent<ZombieBase>())
            .Where(z => z.m_pState == null || State(z) == ENEMY_STATE.STATE_MOVE).ToList();
        Click(UI.OnClick_BombItem);
        Click(UI.OnClick_BombItem);                         // while it goes off: nothing
        Assert.All(walking, z => Assert.Equal(ENEMY_STATE.STATE_DEAD, State(z)));
        Assert.Equal(1, Data.m_ItemNums[(int)ITEM_TYPE.ITEM_BOMB]);
        Assert.Equal("1", UI.m_BombItemNums.text);
    }

    [Theory]
    [InlineData(LIGHTNING_TYPE.LIGHTNING_NORMAL)]
    [InlineData(LIGHTNING_TYPE.LIGHTNING_PULSE)]
    [InlineData(LIGHTNING_TYPE.LIGHTNING_STORM)]
    public void EachLightningKindDoesItsJobOnceWithItsCounter(LIGHTNING_TYPE kind)
    {
        Boot();
        Data.m_CurrentLightningType = kind;
        Data.m_CurrentLightningLevels[(int)kind] = 1;
        PlayLevel(1);
        UILabel counter = UI.m_LightNum;
        Assert.Equal("1", counter.text);                    // one release a level at level 1

        Func<ZombieBase, bool> inField = z => z.transform.position.y < Common.LIGHTNING_POS_Y_MAX[1];
        // The impulse: two in the field, one to tap while stopped and one to see walk on
        if (kind == LIGHTNING_TYPE.LIGHTNING_PULSE)
            NextZombie(z => inField(z) && Walking().Count(inField) >= 2);
        else
            NextZombie(inField);
        LightningMgr.m_pInstance.OnClick_Lightning();
        Run(0.1f);
        if (kind == LIGHTNING_TYPE.LIGHTNING_PULSE)
        {
            // The nearest is tapped, so that no tap lands on the one watched
            List<ZombieBase> stopped = Walking().Where(inField).OrderBy(z => z.transform.position.y).ToList();
            ZombieBase other = stopped[0], walker = stopped[1];
            Vector3 at = walker.transform.position;
            Run(1f);
            Assert.Equal(at, walker.transform.position);    // stopped for its 2 seconds, in its move state
            Assert.InRange(float.Parse(counter.text), 0.5f, 1f);
            Kill(other);                                    // taps still kill
            Assert.Equal(ENEMY_STATE.STATE_DEAD, State(other));
            RunUntil(() => walker.transform.position.y < at.y, 1.5f);   // then walks on
        }
        else
        {
            Assert.Contains(EnemyManager.m_pInstance.m_EnemyAlive, z => State(z.GetComponent<ZombieBase>()) == ENEMY_STATE.STATE_LIGHTNING);
            Assert.Equal("2", counter.text);                // strikes left
        }
        RunUntil(() => counter.text == "", 60f);            // spent: no release left
        LightningMgr.m_pInstance.OnClick_Lightning();
        Run(0.5f);
        Assert.Equal("", counter.text);
        Assert.True(Data.m_bLightningFirstUsed);
    }
}
