/*
 * Drives whole flows of the Game scene through the UI controller's click handlers and the engine
 * clock. Results are read from named scene objects, the game state and the saved profile.
 * StartLevel unlocks and picks a level but leaves its tips open, Tips and CloseTip read and close
 * the numbered tips, and Win and Lose play a round to its end by tapping every zombie or by
 * waiting. Restart reloads the app from the same profile file, so a test can check what was saved.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The Game scene's flow: pause and its exits, restart, next level, the tips chain, the last-wave
// warning, level presents and the in-game gifts.
public class GameFlowTests : GameTest
{
    /// <summary>
    /// A property, so each use looks the controller up again instead of keeping one from an earlier
    /// scene.
    /// </summary>
    static GameUIController UI { get { return Get<GameUIController>(); } }

    /// <summary>
    /// Uses activeInHierarchy, so an object counts as shown only if its parents are active too.
    /// </summary>
    static bool Shown(string kName) { return Named(kName).activeInHierarchy; }

    // From Main: the level chosen in story mode, its tips left open.
    static void StartLevel(int kLevel)
    {
        // With m_bIsGot set, the daily reward claim that PlayLevel would make is skipped.
        Data.m_bIsGot = true;
        Unlock(kLevel);
        Get<MainGameUIController>().Open_StoryModeWindow();
        Get<MainGameUIController>().OnClick_SelectLevel(kLevel);
        Run(0.1f);
    }

    // The levels before kLevel rated, so that it opens.
    static void Unlock(int kLevel)
    {
        // Raises each earlier level's rating to at least 1 and keeps any better rating. For kLevel
        // 3, indexes 0 and 1 are set.
        for (int i = 0; i < kLevel - 1; i++)
            Data.m_LevelRates[i] = System.Math.Max(Data.m_LevelRates[i], 1);
    }

    // The tips on screen, by number.
    static List<int> Tips()
    {
        List<int> tips = new List<int>();
        // Checks m_Tips_1 to m_Tips_20 by name; the dictionary lookup throws if one of them is not
        // in the scene.
        for (int i = 1; i <= 20; i++)
            if (Shown("m_Tips_" + i))
                tips.Add(i);
        return tips;
    }

    // Closes the one tip shown and returns the tips shown next.
    static List<int> CloseTip(int kTip)
    {
        // Requires exactly this one tip on screen, with time stopped while it shows.
        Assert.Equal(new[] { kTip }, Tips());
        Assert.Equal(0f, Time.timeScale);
        UI.OnClick_CloseTip(kTip);
        return Tips();
    }

    // Taps every zombie on the screen until done.
    static void TapZombiesUntil(System.Func<bool> kDone)
    {
        RunUntil(() =>
        {
            // Iterates over a copy, since each tap runs frames that can change the live list. Only
            // active zombies below y 4 are tapped.
            foreach (GameObject z in EnemyManager.m_pInstance.m_EnemyAlive.ToArray())
                if (z.activeInHierarchy && z.transform.position.y < 4f)
                    Tap(z.transform.position);
            return kDone();
        }, 300f);
    }

    static void Win()
    {
        TapZombiesUntil(() => Data.m_GameState == GAME_STATES.STATE_WIN);
        // Gives the win window time to open after the state has turned to win.
        Run(1.2f);
        Assert.True(Shown("m_GameWinWindow"));
    }

    // No taps: the zombies break the fence, the game-over window opens.
    static void Lose()
    {
        RunUntil(() => Shown("m_GameOverWindow"), 300f);
    }

    static void LeaveForLevelSelect()
    {
        // Uses the pause menu's level-select exit, then lets Main load.
        UI.OnClick_SelectLevel_Pause();
        Run(1f);
    }

    static GameObject FirstZombie()
    {
        // Waits up to 10 s for the first zombie to spawn.
        RunUntil(() => EnemyManager.m_pInstance.m_EnemyAlive.Count > 0, 10f);
        return EnemyManager.m_pInstance.m_EnemyAlive[0];
    }

    [Fact]
    public void PauseFreezesTheRoundAndContinueResumesIt()
    {
        Boot();
        PlayLevel(1);
        GameObject zombie = FirstZombie();
        UI.OnClick_Pause();
        Assert.True(Shown("m_GamePauseWindow") && Shown("m_PauseWindowCollider"));
        Assert.False(Shown("m_GamePlayingWindow"));
        Assert.Equal(GAME_STATES.STATE_PAUSE, Data.m_GameState);
        Assert.Equal("第1关", Named("m_NowLvLbl").GetComponent<UILabel>().text);
        float y = zombie.transform.position.y;
        // While the game is paused, a tap kills nothing: the zombie stays active, keeps its y, and
        // has its collider switched off.
        Tap(zombie.transform.position);
        Run(1f);
        Assert.Equal(y, zombie.transform.position.y);
        Assert.True(zombie.activeSelf);
        Assert.False(zombie.GetComponent<BoxCollider>().enabled);

        UI.OnClick_Continue_Pause();
        Assert.False(Shown("m_GamePauseWindow"));
        Assert.True(Shown("m_GamePlayingWindow"));
        Assert.Equal(1f, Time.timeScale);
        // Continue restores time scale 1 and turns the collider back on, so the zombie moves and
        // can be tapped again.
        Assert.True(zombie.GetComponent<BoxCollider>().enabled);
        Run(0.5f);
        Assert.True(zombie.transform.position.y < y);
    }

    [Fact]
    public void LeavingTheAppPausesTheRoundOnceTheTipsAreClosedAndNotAgainOnReturn()
    {
        Boot();
        StartLevel(1);
        EngineHost.Background(true);
        Assert.False(Shown("m_GamePauseWindow"));       // the tips are up: no forced pause
        EngineHost.Background(false);
        CloseTips();

        // Once the tips are closed, going to the background forces a pause and stops time.
        EngineHost.Background(true);
        Assert.True(Shown("m_GamePauseWindow"));
        Assert.Equal(0f, Time.timeScale);
        // Continuing before the return means the return itself does not pause; a later trip to the
        // background still pauses.
        UI.OnClick_Continue_Pause();
        EngineHost.Background(false);
        Assert.False(Shown("m_GamePauseWindow"));
        Assert.Equal(GAME_STATES.STATE_PLAYING, Data.m_GameState);
        EngineHost.Background(true);
        Assert.True(Shown("m_GamePauseWindow"));
    }

    [Fact]
    public void RestartAfterALossStartsTheLevelAfreshAndRepeatedLossesBringTheLoseTips()
    {
        Boot();
        Unlock(2);
        PlayLevel(2);
        // The fence HP is taken before the loss so the restart can be shown to restore it.
        int hp = FenceMgr.m_pInstance.GetCurrentHP();
        Lose();
        Assert.Equal(GAME_STATES.STATE_LOSE, Data.m_GameState);
        Assert.False(Shown("m_GamePlayingWindow"));
        Click(UI.OnClick_ReStartGame);                  // inside a frame: no drop item's trigger before its Start
        Assert.False(Shown("m_GameOverWindow"));
        Assert.True(Shown("m_GamePlayingWindow"));
        Assert.Equal(GAME_STATES.STATE_PLAYING, Data.m_GameState);
        Assert.Equal(hp, FenceMgr.m_pInstance.GetCurrentHP());
        Assert.Equal("分数 0", Named("m_PlayingScoreLabel").GetComponent<UILabel>().text);
        Assert.Empty(Tips());                           // one loss: no tip
        Assert.Equal(1f, Time.timeScale);
        // The restarted round spawns fresh zombies, still on screen above y 0.
        Assert.True(FirstZombie().transform.position.y > 0f);

        // The loss count carries over across restarts, so the second, third and fourth losses each
        // lead to a different tip outcome.
        Lose();
        UI.OnClick_ReStartGame();
        Assert.Empty(CloseTip(16));                     // the second loss
        Lose();
        UI.OnClick_ReStartGame();
        int tip = Assert.Single(Tips());                // the third: one of three hints
        Assert.InRange(tip, 17, 19);
        Assert.Empty(CloseTip(tip));
        Assert.Equal(1f, Time.timeScale);
        Lose();
        UI.OnClick_ReStartGame();
        Assert.Empty(Tips());                           // the fourth: none
    }

    [Fact]
    public void NextAfterAWinPlaysTheFollowingLevelAndAfterTheLastGoesBackToMain()
    {
        Boot();
        Unlock(2);
        PlayLevel(2);
        Win();
        // Next moves m_nCurrentSelectLevel from 2 to 3 and starts that level within the Game
        // scene.
        UI.OnClick_Next();
        Assert.Equal(3, Data.m_nCurrentSelectLevel);
        Assert.False(Shown("m_GameWinWindow"));
        Assert.True(Shown("m_GamePlayingWindow"));
        Assert.Equal("第 3关", Named("m_PlayingLevelLabel").GetComponent<UILabel>().text);
        Assert.Equal(new[] { 8 }, Tips());              // level 3's new enemy
        CloseTips();
        Assert.Equal(GAME_STATES.STATE_PLAYING, Data.m_GameState);
        Assert.True(FirstZombie().activeSelf);

        // Level 96 has no following level, so Next loads Main and opens its main window.
        Data.m_nCurrentSelectLevel = 96;
        UI.OnClick_Next();
        Run(1f);
        Assert.Equal("Main", Application.loadedLevelName);
        Assert.True(Shown("windowMain"));
    }

    [Fact]
    public void LeavingFromPauseOpensLevelSelectShopOrUpgradeInMain()
    {
        Boot();
        // Index i picks the exit; the Main window that opens must match it, and m_nWhichWindow
        // must be i + 1.
        string[] windows = { "windowSroryMode", "windowShop", "windowUpgade" };
        for (int i = 0; i < windows.Length; i++)
        {
            PlayLevel(1);
            int candy = Data.m_nCandyNums;
            MainSceneCurrencyShop.GetInstance().GetCandy(40);  // picked up in the round
            UI.OnClick_Pause();
            if (i == 0)
                UI.OnClick_SelectLevel_Pause();
            else if (i == 1)
                UI.OnClick_GoToShopWindow();
            else
                UI.OnClick_GoToUpgradeWindow();
            // Time runs again as soon as an exit is pressed, before Main has loaded.
            Assert.Equal(1f, Time.timeScale);
            Run(1f);
            Assert.Equal("Main", Application.loadedLevelName);
            Assert.Equal(i + 1, Data.m_nWhichWindow);
            Assert.True(Shown(windows[i]));
            // Only leaving for level select gives back what the round brought.
            Assert.Equal(i == 0 ? candy : candy + 40, Data.m_nCandyNums);
        }
    }

    [Fact]
    public void ANewPlayersFirstLevelShowsTheStarTipThenTheNewEnemyTipWhileTimeStands()
    {
        Boot();
        StartLevel(1);
        // Forced pause stays off while the first level's tips are up and turns on once they are
        // closed.
        Assert.False(Data.m_bCanForcePause);
        Assert.Equal(new[] { 7 }, CloseTip(1));
        // Two seconds pass while tip 7 still holds time at zero, so no zombie has spawned yet.
        Run(2f);
        Assert.Empty(EnemyManager.m_pInstance.m_EnemyAlive);
        Assert.Empty(CloseTip(7));
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Data.m_bCanForcePause);
        Assert.True(FirstZombie().activeSelf);
    }

    [Fact]
    public void FirstLightningBombBuffAndLevelFourItemsEachShowTheirTipInTurn()
    {
        Boot();
        // A level-1 normal lightning, one bomb and the candy buff each have a first-use tip, all
        // shown in turn on level 4.
        Data.m_CurrentLightningType = LIGHTNING_TYPE.LIGHTNING_NORMAL;
        Data.m_CurrentLightningLevels[0] = 1;
        Data.m_ItemNums[(int)ITEM_TYPE.ITEM_BOMB] = 1;
        Data.m_CurrentBuffType = BUFF_TYPE.BUFF_CANDY;
        StartLevel(4);
        Assert.Equal(new[] { 3 }, CloseTip(2));         // lightning, then bomb
        Assert.Equal(new[] { 5 }, CloseTip(3));         // candy buff
        Assert.Equal(new[] { 20 }, CloseTip(5));        // level 4: slow-down and double HP
        Assert.Empty(CloseTip(20));
        Assert.Equal(1f, Time.timeScale);

        // Used once, they show no more; the prisoner buff keeps quiet on level 16, its own new enemy.
        LeaveForLevelSelect();
        // With lightning, bomb and slow-down/double-HP marked as used, only the buff tip and the
        // new enemy tip remain.
        Data.m_bLightningFirstUsed = Data.m_bBombItemFirstUsed = Data.m_bSlowAndDoubleHPFirstUsed = true;
        Data.m_CurrentBuffType = BUFF_TYPE.BUFF_PRISONER;
        StartLevel(16);
        Assert.Empty(CloseTip(12));
        LeaveForLevelSelect();
        StartLevel(4);
        Assert.Empty(CloseTip(4));
        LeaveForLevelSelect();
        // With no buff either, level 4 starts with no tip at all and time running.
        Data.m_CurrentBuffType = BUFF_TYPE.BUFF_NONE;
        StartLevel(4);
        Assert.Empty(Tips());
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void TheLastWaveIsAnnouncedWithWarningMusicBeforeItComes()
    {
        Boot();
        PlayLevel(1);
        // Normal waves are tapped away until the last-wave banner shows.
        TapZombiesUntil(() => Shown("m_LastWaveObj"));
        MusicController music = MusicController.m_pInstance;
        // Half a second after the banner, the warning music plays and no zombie is out. Three
        // seconds later the banner is gone, boss music plays and the last wave has spawned.
        Run(0.5f);
        Assert.Same(music.m_WarningMusic, music.m_AudioSource.clip);
        Assert.Empty(EnemyManager.m_pInstance.m_EnemyAlive);
        Run(3f);
        Assert.False(Shown("m_LastWaveObj"));
        Assert.Same(music.m_BossMusic, music.m_AudioSource.clip);
        Assert.NotEmpty(EnemyManager.m_pInstance.m_EnemyAlive);
    }

    [Fact]
    public void LevelOnesPresentAndFreeGiftAreGivenOnceAndSaved()
    {
        Boot();
        PlayLevel(1);
        Win();
        Assert.True(Shown("m_JumpWins_1"));
        // Level 1's present is a single kind of item: three bombs, labelled x3.
        Assert.Equal("x3", Named("m_SingleLbl").GetComponent<UILabel>().text);
        Assert.Equal("03_UI_Shop_Icon_Item1", Named("m_SingleSprite").GetComponent<UISprite>().spriteName);
        Assert.Equal(3, Data.m_ItemNums[(int)ITEM_TYPE.ITEM_BOMB]);
        Assert.False(Shown("m_GiftWin_Free"));          // after the present
        // The free gift window opens only after the present window is closed, and it gives 300
        // candy and 2 gems.
        UI.OnClick_CloseJumpWin(1);
        Assert.True(Shown("m_GiftWin_Free"));
        int candy = Data.m_nCandyNums, gem = Data.m_nGemNums;
        UI.OnClick_GetFreeGift();
        Assert.False(Shown("m_GiftWin_Free"));
        Assert.True(Shown("m_Congrats_GiftFree"));
        Assert.Equal(candy + 300, Data.m_nCandyNums);
        Assert.Equal(gem + 2, Data.m_nGemNums);

        // After the restart both flags come from the profile, and the bombs are not given a second
        // time.
        Restart();
        Assert.True(Data.m_bIsPresentGiven[0] && Data.m_bIsFreeGiftGotAtLevel_01);
        Assert.Equal(3, Data.m_ItemNums[(int)ITEM_TYPE.ITEM_BOMB]);
        PlayLevel(1);
        Win();
        Assert.False(Shown("m_JumpWins_1") || Shown("m_GiftWin_Free"));
    }

    [Fact]
    public void LevelsThreeAndFiveOfferTheFreeGiftAfterOrWithoutAPresent()
    {
        Boot();
        Unlock(3);
        PlayLevel(3);
        Win();
        Assert.True(Shown("m_JumpWins_2"));             // two kinds: slow-down and double HP
        // Each of the two items in level 3's present is labelled x2.
        Assert.Equal(new[] { "x2", "x2" }, new[] { Named("m_DoubleLbl_1").GetComponent<UILabel>().text, Named("m_DoubleLbl_2").GetComponent<UILabel>().text });
        UI.OnClick_CloseJumpWin(2);
        UI.OnClick_GetFreeGift();
        Assert.True(Data.m_bIsFreeGiftGotAtLevel_03);

        // Next then Win plays level 4, and the next pair plays level 5.
        UI.OnClick_Next();
        CloseTips();
        Win();                                          // level 4: no gift
        Assert.False(Shown("m_GiftWin_Free"));
        UI.OnClick_Next();
        CloseTips();
        Assert.Equal(5, Data.m_nCurrentSelectLevel);
        Win();
        Assert.True(Shown("m_GiftWin_Free"));           // no present on level 5
        UI.OnClick_GetFreeGift();
        Restart();
        // In this profile only the gifts of levels 3 and 5 were claimed.
        Assert.True(Data.m_bIsFreeGiftGotAtLevel_03 && Data.m_bIsFreeGiftGotAtLevel_05 && !Data.m_bIsFreeGiftGotAtLevel_01);
    }

    [Fact]
    public void ALossMayOfferTheAngelGiftWhichGivesItsGoodsOnlyWhenPaid()
    {
        Boot();
        Unlock(2);
        PlayLevel(2);
        Lose();
        // If the first loss offers the gift, the first loop repeats losses until one offers
        // nothing, and fails after 40 offers in a row. The second loop then repeats losses until
        // one does offer it.
        bool offered = Shown("m_GiftWin_Angel");
        for (int i = 0; i < 40 && offered; i++)        // offered on about 65% of losses
        {
            UI.OnClick_CloseAngelWin();
            UI.OnClick_ReStartGame();
            CloseTips();
            Lose();
            offered = Shown("m_GiftWin_Angel");
        }
        Assert.False(offered);
        for (int i = 0; i < 40 && !offered; i++)
        {
            UI.OnClick_ReStartGame();
            CloseTips();
            Lose();
            offered = Shown("m_GiftWin_Angel");
        }
        Assert.True(offered);

        int candy = Data.m_nCandyNums;
        UI.OnClick_GetAngelGift();                      // billing answers unpaid
        Assert.False(Shown("m_GiftWin_Angel"));
        Assert.True(Shown("m_BuyItemFailedWin"));
        Assert.Equal(candy, Data.m_nCandyNums);
        UI.OnClick_CloseReminderWin();

        // From here on, purchases are answered as paid, so the same click now pays out.
        MakePaid();
        int gem = Data.m_nGemNums, bombs = Data.m_ItemNums[(int)ITEM_TYPE.ITEM_BOMB];
        UI.OnClick_GetAngelGift();
        Assert.True(Shown("m_Congrats_GiftAngel"));
        Assert.False(Shown("m_BuyItemFailedWin"));
        // A paid angel gift gives 3000 candy, 30 gems and 3 bombs.
        Assert.Equal(new[] { candy + 3000, gem + 30, bombs + 3 }, new[] { Data.m_nCandyNums, Data.m_nGemNums, Data.m_ItemNums[(int)ITEM_TYPE.ITEM_BOMB] });
    }
}
