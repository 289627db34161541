/*
 * Checks what the player profile keeps across runs: a fresh boot's defaults; values stored through
 * SaveProfileFile and single-flag setters; achievement targets and their notice; and the
 * clear-all-data button. Each test changes state through the game data or its managers, then
 * restarts and reads the state back. Whatever is asserted after Restart therefore comes only from
 * what was stored.
 */
using UnityEngine;
using Xunit;

public class ProfileTests : GameTest
{
    [Fact]
    public void NewPlayerStartsWithDefaultsAndSavedValuesLoadInTheNextRun()
    {
        Boot();
        // One assert expects the four counters to sum to zero on a new profile.
        Assert.Equal(0, Data.m_nCandyNums + Data.m_nGemNums + Data.m_ItemNums[(int)ITEM_TYPE.ITEM_BOMB] + Data.m_LevelRates[0]);
        Assert.Equal(FENCE_TYPE.FENCE_PUMPKIN, Data.m_CurrentFenceType);
        Assert.Equal(LIGHTNING_TYPE.LIGHTNING_NONE, Data.m_CurrentLightningType);
        Assert.Equal(BUFF_TYPE.BUFF_NONE, Data.m_CurrentBuffType);
        // The first fence starts at level 1 and the other two at 0.
        Assert.Equal(new[] { 1, 0, 0 }, Data.m_CurrentFenceLevels);
        Assert.True(Data.m_bCanChangeVolume);

        Data.m_nCandyNums = 1234;
        Data.m_nGemNums = 56;
        Data.m_ItemNums[(int)ITEM_TYPE.ITEM_SLOW] = 3;
        Data.m_LevelRates[4] = 2;
        Data.m_LevelGrades[4] = 900;
        Data.m_CurrentFenceLevels[(int)FENCE_TYPE.FENCE_IRON] = 2;
        Data.m_CurrentFenceType = FENCE_TYPE.FENCE_IRON;
        Data.m_CurrentLightningLevels[1] = 4;
        Data.m_CurrentLightningType = LIGHTNING_TYPE.LIGHTNING_PULSE;
        Data.m_IsSurvivalModeUnLocked = true;
        Data.m_bIs001GiftBought = true;
        Data.m_nSurviveMaxWave = 17;
        Data.m_AchievementProgress_Category[(int)ACHIEVEMENT_TYPE.DOG] = 7;
        ProfileManager.GetInstance().SaveProfileFile();     // as a won level saves
        // Flags stored by key alone. Key IsPresentGiven5 loads into m_bIsPresentGiven[4], so the
        // number in the key is one above the array index.
        ProfileManager.GetInstance().SetBoolProfile(ProfileManager.m_sSaveFile + "IsPresentGiven5", true);
        ProfileManager.GetInstance().SetBoolProfile(ProfileManager.m_sSaveFile + "BombItemFirstUsed", true);

        Restart();
        Assert.Equal(1234, Data.m_nCandyNums);
        Assert.Equal(56, Data.m_nGemNums);
        Assert.Equal(3, Data.m_ItemNums[(int)ITEM_TYPE.ITEM_SLOW]);
        Assert.Equal(2, Data.m_LevelRates[4]);
        Assert.Equal(900, Data.m_LevelGrades[4]);
        Assert.Equal(2, Data.m_CurrentFenceLevels[(int)FENCE_TYPE.FENCE_IRON]);
        Assert.Equal(FENCE_TYPE.FENCE_IRON, Data.m_CurrentFenceType);
        Assert.Equal(4, Data.m_CurrentLightningLevels[1]);
        Assert.Equal(LIGHTNING_TYPE.LIGHTNING_PULSE, Data.m_CurrentLightningType);
        Assert.True(Data.m_IsSurvivalModeUnLocked && Data.m_bIs001GiftBought);
        Assert.Equal(17, Data.m_nSurviveMaxWave);
        Assert.Equal(7, Data.m_AchievementProgress_Category[(int)ACHIEVEMENT_TYPE.DOG]);
        Assert.True(Data.m_bIsPresentGiven[4] && Data.m_bBombItemFirstUsed);
    }

    [Fact]
    public void AchievementIsGotAtItsTargetAndTheRedNoticeFollowsIt()
    {
        Boot();
        AchievementManager ach = AchievementManager.GetInstance();
        MainGameUIController main = Get<MainGameUIController>();
        GameObject notice = Get<AchievementUIController>().m_AchRedNotice;
        // Nine GIRL counts leave achievement 1 not got, and its notice stays off.
        ach.CountAchData(ACHIEVEMENT_TYPE.GIRL, 9);
        main.OnClick_PlayGame();
        Assert.False(Data.m_AchievementIsGot[1]);
        Assert.False(notice.activeSelf);
        Assert.True(Get<EveryDayUIController>().m_RedNotice.activeSelf);     // the unclaimed login's own notice

        // GIRL counts add up, 9 + 1, and reach the target. STAR keeps the largest value reported,
        // so 30 then 3 leaves 30, and achievement 2 is still not got.
        ach.CountAchData(ACHIEVEMENT_TYPE.GIRL, 1);
        ach.CountAchData(ACHIEVEMENT_TYPE.STAR, 30);
        ach.CountAchData(ACHIEVEMENT_TYPE.STAR, 3);     // the current total: the best stays
        Assert.True(Data.m_AchievementIsGot[1]);
        Assert.False(Data.m_AchievementIsGot[2]);
        Assert.Equal(30, Data.m_AchievementProgress_Category[(int)ACHIEVEMENT_TYPE.STAR]);
        // The notice is checked after Play opens the menu again.
        main.OnClick_PlayGame();
        Assert.True(notice.activeSelf);

        // Opening the achievement window clears the notice. After the restart it stays off while
        // the achievement remains got.
        Get<AchievementUIController>().OnClick_OpenAchWin();
        Assert.False(notice.activeSelf);
        Restart();
        Assert.True(Data.m_AchievementIsGot[1]);
        Get<MainGameUIController>().OnClick_PlayGame();
        Assert.False(Get<AchievementUIController>().m_AchRedNotice.activeSelf);
    }

    [Fact]
    public void ClearAllDataButtonErasesTheSavedProfile()
    {
        Boot();
        MainSceneCurrencyShop.GetInstance().GetCandy(500);
        // Candy is added, then a DeleteAllProfile object is created and its GUI button is pressed;
        // after the restart the balance reads 0.
        new GameObject("DeleteAllProfile").AddComponent<DeleteAllProfile>();
        EngineHost.ClickGui("Clear All Data");
        Run(0.1f);
        Restart();
        Assert.Equal(0, Data.m_nCandyNums);
    }
}
