/*
 * The main menu's jobs in the example's Main scene: play and mode select, back, story mode, the
 * level and survival locks, item shop, skill upgrades, currency shop, help, staff, tab highlights,
 * settings panel, links, Escape and exit, screen fitting and start states.
 */
using System.Linq;
using ChartboostSDK;
using UnityEngine;
using Xunit;

public class MainMenuTests : GameTest
{
    static MainGameUIController Menu { get { return Get<MainGameUIController>(); } }
    static CurrencyUIController Currency { get { return Get<CurrencyUIController>(); } }
    /// <summary>
    /// Uses the object's own active flag; the state of its parents is not considered.
    /// </summary>
    static bool Shown(string name) { return Named(name).activeSelf; }

    // Main with its first window restored, the day's reward (200 candy) claimed if asked.
    void BootMenu(bool claim = true)
    {
        Boot();
        Run(0.2f);
        if (claim)
            Get<EveryDayUIController>().OnClick_GetLoginReward();
    }

    /// <summary>
    /// Counts how many of the level button's three star objects are active, which is the rating
    /// that level shows.
    /// </summary>
    static int Stars(int level)
    {
        LevelStarRateController b = Named("Level" + level).GetComponent<LevelStarRateController>();
        return new[] { b.m_Star_01, b.m_Star_02, b.m_Star_03 }.Count(s => s.activeSelf);
    }

    /// <summary>
    /// Presses Escape, then runs briefly so the frame that reads the key has run before any assert.
    /// </summary>
    static void Escape()
    {
        EngineHost.KeyDown(KeyCode.Escape);
        Run(0.05f);
    }

    /// <summary>
    /// The exit offer may use either gift window, so either one counts.
    /// </summary>
    static bool GiftShown() { return Shown("m_Win_Gift_OneItem") || Shown("m_Win_Gift_Supremacy"); }

    [Fact]
    public void PlayOpensModeSelectOnlyOnceTheLoginRewardIsClaimedWithAnAdAndBackReturns()
    {
        // With the login reward unclaimed, Play hides the main window but does not open mode
        // select.
        BootMenu(false);
        Menu.OnClick_PlayGame();
        Assert.False(Shown("windowMain"));
        Assert.False(Shown("windowSelectModeScene"));
        Get<EveryDayUIController>().OnClick_PlayGameToEveryDayLoginWin();
        Run(0.1f);
        Assert.True(Shown("m_EveryDayLoginWindow"));
        Get<EveryDayUIController>().OnClick_GetLoginReward();
        Assert.False(Shown("m_EveryDayLoginWindow"));
        Assert.True(Shown("windowSelectModeScene"));
        // The claim lands on a fresh profile, so candy equals that day's reward, and mode select
        // opens right after.
        Assert.Equal(200, Data.m_nCandyNums);

        // The first play may only cache the interstitial; by the second it is on screen.
        for (int i = 0; i < 2; i++)
        {
            Menu.OnClick_ReturnBack();
            Assert.True(Shown("windowMain"));
            Assert.False(Shown("windowSelectSceneBG"));
            Menu.OnClick_PlayGame();
            Assert.True(Shown("windowSelectModeScene"));
        }
        // Both colliders block input while the interstitial is up, and both are hidden once the ad
        // host closes it.
        Assert.Equal("Interstitial", Chartboost.hostAdOnScreen);
        Assert.True(Shown("BgCollider") && Shown("m_Collider"));
        Chartboost.hostCloseAd();
        Assert.False(Shown("BgCollider") || Shown("m_Collider"));

        // From story mode, ReturnBack goes back only one screen, to mode select.
        Menu.Open_StoryModeWindow();
        Menu.OnClick_ReturnBack();
        Assert.False(Shown("windowSroryMode"));
        Assert.True(Shown("windowSelectModeScene"));
    }

    [Fact]
    public void StoryModeShowsEachLevelsStarsAndMarksTheFirstUnratedLevel()
    {
        BootMenu();
        Menu.OnClick_PlayGame();
        // Ratings are zero-based: index 0 is Level1 and index 1 is Level2, which leaves Level3 as
        // the first unrated level.
        Data.m_LevelRates[0] = 3;
        Data.m_LevelRates[1] = 1;
        Menu.Open_StoryModeWindow();
        Assert.True(Shown("windowSroryMode"));
        Assert.Equal(new[] { 3, 1, 0 }, new[] { Stars(1), Stars(2), Stars(3) });
        // The clock shows on Level4 and not on Level3; Level3 instead holds the current-max
        // marker.
        Assert.False(Named("Level3").GetComponent<LevelStarRateController>().m_Clock.activeSelf);
        Assert.True(Named("Level4").GetComponent<LevelStarRateController>().m_Clock.activeSelf);
        Assert.Same(Named("Level3").transform, Menu.m_CurrentMaxLvl.parent);
        Menu.OnClick_ReturnBack();
        // The star label totals the ratings, 3 + 1 = 4, out of 288.
        Assert.Equal("4/288", Menu.m_StarDataLbl.text);
    }

    [Fact]
    public void LockedLevelOpensTheUnlockWindowAndAnOpenOneLoadsGame()
    {
        BootMenu();
        Menu.Open_StoryModeWindow();
        // Level2 is still unrated, so Level3 is locked: the unlock window opens and the scene
        // stays Main.
        Menu.OnClick_SelectLevel(3);
        Assert.True(Shown("m_Win_UnLockAllLevel"));
        Assert.Equal("Main", Application.loadedLevelName);
        Menu.OnClock_CloseUnLockWin();
        Assert.False(Shown("m_Win_UnLockAllLevel"));

        // Rating Level2 (index 1) opens Level3. The switch to the Game scene needs a frame to run.
        Data.m_LevelRates[1] = 2;
        Menu.OnClick_SelectLevel(3);
        Run(0.1f);
        Assert.Equal("Game", Application.loadedLevelName);
        Assert.Equal(3, Data.m_nCurrentSelectLevel);
        Assert.False(Data.m_bIsSurvivalMode);
    }

    [Fact]
    public void SurvivalStaysLockedUntilLevel24IsRated()
    {
        BootMenu();
        // Index 22 is level 23, which is not enough. Survival opens only once index 23, level 24,
        // holds a rating.
        Data.m_LevelRates[22] = 3;
        Menu.OnClick_SelecetSurvivalMode();
        Assert.True(Shown("windowSurvivalModeLocked"));
        Assert.Equal("Main", Application.loadedLevelName);
        Menu.OnClick_CloseSurvivalLockedWindow();
        Assert.False(Shown("windowSurvivalModeLocked"));

        Data.m_LevelRates[23] = 1;
        Menu.OnClick_SelecetSurvivalMode();
        Run(0.1f);
        Assert.Equal("Game", Application.loadedLevelName);
        Assert.True(Data.m_bIsSurvivalMode);
    }

    [Fact]
    public void ItemShopBuysWhileCurrencyLastsThenRecommendsCandyAndBadgesCountWhatIsAffordable()
    {
        BootMenu();
        // With 600 candy and 3 gems, the two badges count the items and skills affordable at this
        // moment.
        Data.m_nCandyNums = 600;
        Data.m_nGemNums = 3;
        Menu.OnClick_PlayGame();
        Assert.True(Shown("m_ShopBtnRedNotice"));
        Assert.Equal("3", Menu.m_ShopBtnRedData.text);     // every item costs at most 500 candy, 3 gems
        Assert.True(Shown("m_SkillRedNotice"));
        Assert.Equal("1", Menu.m_SkillRedData.text);       // only the bombers' camp (600 candy)

        Menu.OnClick_ShopBtn();
        Assert.True(Shown("windowShop"));
        // Opening the shop clears its badge.
        Assert.False(Shown("m_ShopBtnRedNotice"));
        ShopUIController shop = Get<ShopUIController>();
        // Candy drops from 600 to 100, so the bomb costs 500 candy; the first currency label shows
        // the remainder as x 100.
        shop.OnClick_BuyItem(ITEM_TYPE.ITEM_BOMB);
        Assert.Equal(1, Data.m_ItemNums[(int)ITEM_TYPE.ITEM_BOMB]);
        Assert.Equal("1", shop.m_ItemNums[0].text);
        Assert.Equal("x 100", shop.m_Currency[0].text);

        // A second bomb is refused at 100 candy, and the recommend window names the 400 still
        // missing (500 − 100).
        shop.OnClick_BuyItem(ITEM_TYPE.ITEM_BOMB);
        Assert.Equal(1, Data.m_ItemNums[(int)ITEM_TYPE.ITEM_BOMB]);
        Assert.True(Shown("m_RecommendItemWin"));
        Assert.Contains("400", Currency.m_RecommendContentLbl.text);

        // After the restart, one bomb, 100 candy and no gems remain, so the purchase was saved.
        Restart();
        Assert.Equal(1, Data.m_ItemNums[(int)ITEM_TYPE.ITEM_BOMB]);
        Assert.Equal(100, Data.m_nCandyNums);
        Assert.Equal(0, Data.m_nGemNums);
    }

    [Fact]
    public void SkillUpgradeChecksLevelAndCurrencyUpgradesStopsAtMaxAndEquips()
    {
        BootMenu();
        Menu.OnClick_PlayGame();
        Menu.OnClick_UpgradeBtn();
        Assert.True(Shown("windowUpgade"));
        UpgradeUIController up = Get<UpgradeUIController>();
        Assert.False(up.m_RedNotice[0].activeSelf);              // 200 candy of the 1000 it needs

        up.OnClick_SkillBtn(SKILL_TYPE.SKILL_FENCE, 2);          // needs the pumpkin fence at level 4
        // Group 2's level requirement is not met, so the level window opens instead of an upgrade.
        up.OnClick_UpgradeBtn();
        Assert.True(Shown("windowLevelNoSatis"));
        up.OnClick_CloseNoLevelSatisWindow();

        up.OnClick_SkillBtn(SKILL_TYPE.SKILL_FENCE, 1);          // level 1 -> 2 costs 1000 candy
        up.OnClick_UpgradeBtn();
        Assert.True(Shown("m_RecommendItemWin"));
        // The shortfall is 1000 − 200 = 800 candy.
        Assert.Contains("800", Currency.m_RecommendContentLbl.text);
        Currency.OnClick_CloseRecommendWin();

        // With exactly 1000 candy, the upgrade goes through the info window; OK confirms it,
        // leaving level 2 and 0 candy.
        Data.m_nCandyNums = 1000;
        up.OnClick_UpgradeBtn();
        Assert.True(Shown("windowLevelUpgradeInfo"));
        up.OnClick_UpgradeOk();
        Assert.False(Shown("windowLevelUpgradeInfo"));
        Assert.True(Shown("windowUpgradeSuccess"));
        Assert.Equal(2, Data.m_CurrentFenceLevels[0]);
        Assert.Equal(0, Data.m_nCandyNums);

        // Forcing level 6 brings up the max window. The restart below still reads 2, so this
        // in-memory change is not stored.
        Data.m_CurrentFenceLevels[0] = 6;
        up.OnClick_SkillBtn(SKILL_TYPE.SKILL_FENCE, 1);
        up.OnClick_UpgradeBtn();
        Assert.True(Shown("windowUpgradeMax"));

        up.OnClick_SkillBtn(SKILL_TYPE.SKILL_LIGHTNING, 2);      // not learnt: cannot be equipped
        up.OnClick_EquipSkill();
        Assert.Equal(LIGHTNING_TYPE.LIGHTNING_NONE, Data.m_CurrentLightningType);
        // Index 1 backs the lightning skill at group 2. Giving it level 1 lets the equip set
        // PULSE.
        Data.m_CurrentLightningLevels[1] = 1;
        up.OnClick_SkillBtn(SKILL_TYPE.SKILL_LIGHTNING, 2);
        up.OnClick_EquipSkill();
        Assert.Equal(LIGHTNING_TYPE.LIGHTNING_PULSE, Data.m_CurrentLightningType);

        // Both the fence upgrade and the equipped lightning survive the restart.
        Restart();
        Assert.Equal(2, Data.m_CurrentFenceLevels[0]);
        Assert.Equal(LIGHTNING_TYPE.LIGHTNING_PULSE, Data.m_CurrentLightningType);
    }

    [Fact]
    public void CurrencyShopGivesTheFreeGiftShowsGiftWindowsAndClosesReminders()
    {
        BootMenu();
        Menu.OnClick_PlayGame();
        Menu.OnClick_OpenCurrencyWindow();
        Assert.True(Shown("windowAndroidCurrencyShop"));

        // The free gift raises candy from the 200 already claimed to 500 and gems from 0 to 2.
        Currency.ShowGift_Free();
        Assert.True(Shown("m_Win_Gift_GemAndCandy"));
        Currency.OnClick_GetGift();
        Assert.False(Shown("m_Win_Gift_GemAndCandy"));
        Assert.True(Shown("m_CongratsWin_GiftType_00"));
        Assert.Equal(500, Data.m_nCandyNums);
        Assert.Equal(2, Data.m_nGemNums);
        Currency.OnClick_CloseCongratsWin();
        Assert.False(Shown("m_CongratsWin_GiftType_00"));

        // The angel and new-soldier gifts share the one-item window; only the angel gift also
        // shows the wing.
        Currency.ShowGift_Angel();
        Assert.True(Shown("m_Win_Gift_OneItem") && Shown("m_AngelWing"));
        Currency.OnClickCancelGift();
        Assert.False(Shown("m_Win_Gift_OneItem") || Shown("m_AngelWing"));
        Currency.ShowGift_NewSolider();
        Assert.True(Shown("m_Win_Gift_OneItem") && !Shown("m_AngelWing"));
        Currency.OnClickCancelGift();

        Currency.ShowGift_Supremacy();                          // a paid gift: billing declines
        Assert.True(Shown("m_Win_Gift_Supremacy"));
        Currency.OnClick_GetGift();
        // The declined purchase needs a frame to report back. Then the gift closes, the fail
        // reminder opens, and candy stays at 500.
        Run(0.1f);
        Assert.False(Shown("m_Win_Gift_Supremacy"));
        Assert.True(Shown("m_ReminderFailWindow"));
        Assert.Equal(500, Data.m_nCandyNums);
        Currency.OnClick_CloseReminderWindow();
        Assert.False(Shown("m_ReminderFailWindow"));
        // Restore shows the processing window, which the same reminder-close handler hides.
        Currency.OnClick_Restore();
        Assert.True(Shown("m_ProcessingWindow"));
        Currency.OnClick_CloseReminderWindow();
        Assert.False(Shown("m_ProcessingWindow"));

        // The free gift was saved, and the declined paid gift added nothing.
        Restart();
        Assert.Equal(500, Data.m_nCandyNums);
        Assert.Equal(2, Data.m_nGemNums);
    }

    [Fact]
    public void HelpWithItsTwoTabsAndTheStaffListReplaceTheMainScreen()
    {
        BootMenu();
        HelpUIController help = Get<HelpUIController>();
        // The effect atlas's pixel size is 4 while help is open and returns to 1 when it closes.
        UIAtlas atlas = Get<SetAtlasPixelSize>().m_EffectAtlas;
        help.OnClick_OpenHelpWin();
        Assert.True(Shown("m_WinHelp"));
        Assert.False(Shown("windowMain") || Shown("m_Logo"));
        Assert.Equal(4f, atlas.pixelSize);
        help.OnClick_OpenTips_Help();
        Assert.True(Shown("m_TipsPanel") && !Shown("m_ZombiesPanel"));
        help.OnClick_OpenZombies_Help();
        Assert.True(Shown("m_ZombiesPanel") && !Shown("m_TipsPanel"));
        help.OnClick_CloseHelpWin();
        Assert.False(Shown("m_WinHelp"));
        Assert.True(Shown("windowMain") && Shown("m_Logo"));
        Assert.Equal(1f, atlas.pixelSize);

        // The staff list hides the main window and logo the same way and brings both back on hide.
        Menu.OnClick_ShowStaff();
        Assert.True(Shown("m_StaffList"));
        Assert.False(Shown("windowMain") || Shown("m_Logo"));
        Menu.OnClick_HideStaff();
        Assert.False(Shown("m_StaffList"));
        Assert.True(Shown("windowMain") && Shown("m_Logo"));
    }

    [Fact]
    public void TabButtonsHighlightOnlyTheChosenOne()
    {
        BootMenu();
        ButtonsUIStateController tabs = Get<ButtonsUIStateController>();
        // The diamond tab is index 1 of buttonGroup. Each button takes the sprite name at its own
        // index in the active or inactive array.
        tabs.OnClick_ChangeState_Diamond();
        Assert.Equal(new[] { tabs.inactiveSpriteNames[0], tabs.activeSpriteNames[1], tabs.inactiveSpriteNames[2] },
            tabs.buttonGroup.Select(s => s.spriteName));
        tabs.OnClick_ChangeState_Shop();
        Assert.Equal(new[] { tabs.activeSpriteNames[0], tabs.inactiveSpriteNames[1], tabs.inactiveSpriteNames[2] },
            tabs.buttonGroup.Select(s => s.spriteName));

        BtnStateChange group = Get<BtnStateChange>();
        string on = group.activeSpriteName, off = group.inActiveSpriteName;
        // OnClick_Active takes a 1-based button number: 3 lights the third sprite and 1 lights the
        // first.
        group.OnClick_Active(3);
        Assert.Equal(new[] { off, off, on }, group.btnSpriteGroup.Select(s => s.spriteName));
        group.OnClick_Active(1);
        Assert.Equal(new[] { on, off, off }, group.btnSpriteGroup.Select(s => s.spriteName));
    }

    [Fact]
    public void OpenSettingsPanelSnapsShutWhenPlayIsPressed()
    {
        BootMenu();
        // Toggle plays the panel's 0.1 s tween, so running 0.2 s lets it reach y = 200.
        TweenPosition tween = Menu.m_TweenPos;
        tween.Toggle();                                         // the settings button: it slides up
        Run(0.2f);
        Assert.Equal(200f, Menu.m_SetPanel.localPosition.y);

        // Pressing play zeroes the tween duration, so the panel is back at 0 within a frame and
        // mode select is open.
        Menu.OnClick_ManualPlayGame();
        Run(0.1f);
        Assert.Equal(0f, Menu.m_SetPanel.localPosition.y);
        Assert.Equal(0f, tween.duration);
        Assert.True(Shown("windowSelectModeScene"));
        Menu.HideSetPanel();                                    // already shut: stays shut
        Run(0.1f);
        Assert.Equal(0f, Menu.m_SetPanel.localPosition.y);
        // Restores the 0.1 s duration that was zeroed above.
        Menu.RecoverTweenPosDuration();
        Assert.Equal(0.1f, tween.duration);
    }

    [Fact]
    public void MoreGamesShowsTheAppsPageUnderTheColliderAndTopAdOpensTheStore()
    {
        BootMenu();
        // The more-apps page shows with the background collider blocking input until the ad
        // closes.
        Menu.OnClick_MoreGame();
        Assert.Equal("MoreApps", Chartboost.hostAdOnScreen);
        Assert.True(Shown("BgCollider"));
        Chartboost.hostCloseAd();
        Assert.False(Shown("BgCollider"));
        // The store page that the top ad opens is read back through lastURL.
        Menu.OnClick_TopAds();
        Assert.Equal("https://play.google.com/store/apps/details?id=com.SolreMex.StoneDefense_GP", Application.lastURL);
    }

    [Fact]
    public void EscapeOffersAnExitGiftUnlessAWindowIsOpenAndCancellingItLeadsToTheExitDialog()
    {
        BootMenu();
        // An open help window, or the survival lock notice, makes Escape offer nothing and leaves
        // the exit flag clear.
        Get<HelpUIController>().OnClick_OpenHelpWin();
        Escape();
        Assert.False(GiftShown() || Data.m_bExitClicked);
        Get<HelpUIController>().OnClick_CloseHelpWin();
        Menu.OnClick_SelecetSurvivalMode();                     // its locked notice opens
        Escape();
        Assert.False(GiftShown() || Data.m_bExitClicked);
        Menu.OnClick_CloseSurvivalLockedWindow();

        // With no window open, Escape offers a gift and sets the exit flag; cancelling the gift
        // clears the flag and opens the exit dialog.
        Escape();
        Assert.True(GiftShown() && Data.m_bExitClicked);
        Currency.OnClickCancelGift();
        Assert.False(GiftShown() || Data.m_bExitClicked);
        Assert.True(Shown("m_WinExit"));
        // While the exit dialog is up, Escape does not offer the gift again.
        Escape();
        Assert.False(GiftShown());
        Menu.OnClick_Cancel();
        Assert.False(Shown("m_WinExit"));
        // Exit followed by QuitApp ends the application, which is read back through
        // Application.isQuit.
        Menu.OnClick_Exit();
        Menu.QuitApp();
        Assert.True(Application.isQuit);
    }

    [Fact]
    public void ScreensFitANarrowDeviceAndWindowsStartInTheirStates()
    {
        Screen.width = 450;                                     // 9:16, narrower than the 0.6 design
        // The finally block restores width 480 even if an assert fails, so later tests do not run
        // at the narrow width.
        try
        {
            BootMenu();
            SetAtlasPixelSize sizes = Get<SetAtlasPixelSize>();
            Assert.Equal(1f, sizes.m_EffectAtlas.pixelSize);
            Assert.Equal(new[] { 340, 76, 439, 269 }, new[] { sizes.m_BG_width[0].width,
                sizes.m_BG_Shop_height[0].height, sizes.m_BG_Gift_Android.width, sizes.m_CongratsSprite[0].height });
            // The left and right anchors mirror each other in world x; the comparison uses four
            // decimal places.
            Assert.Equal(0.1125f, Named("m_leftTrans_1").transform.position.x, 4);
            Assert.Equal(-0.1125f, Named("m_rightTrans_1").transform.position.x, 4);

            // Settings buttons hide below their line and show above it; the background follows.
            SetTweenUIController set = Get<SetTweenUIController>();
            Assert.True(set.m_Btns[0].activeSelf);
            // Moving a button below its line hides it after a frame. Raising the background target
            // to 140 brings the background to a height of 200.
            set.m_Btns[0].transform.position = new Vector3(0, -2, 0);
            set.m_bgTarget.localPosition = new Vector3(0, 140, 0);
            Run(0.05f);
            Assert.False(set.m_Btns[0].activeSelf);
            Assert.Equal(200, set.m_BG.height);

            // Main's start lists show the main screen from the first frame.
            Application.LoadLevel("Main");
            Run(0.05f);
            Assert.True(Shown("windowMain") && Shown("m_Logo"));

            // In the Game scene, the adaption root scales x by 450 / 480 = 0.9375 for this width.
            // Only the progress bar and playing window start shown.
            PlayLevel(1);
            Assert.Equal(4f, Get<SetAtlasPixelSize>().m_EffectAtlas.pixelSize);
            Assert.Equal(0.9375f, Named("m_ScreenAdaption").transform.localScale.x, 4);
            Assert.True(Shown("m_ProgressBar") && Shown("m_GamePlayingWindow"));
            Assert.False(Shown("m_GameWinWindow") || Shown("m_GameOverWindow") || Shown("m_GamePauseWindow"));
        }
        finally
        {
            Screen.width = 480;
        }
    }
}
