using System.Collections.Generic;
using ChartboostSDK;
using UnityEngine;
using Xunit;

public class PurchaseTests : GameTest
{
    // Test-only channel: the same catalogue, every purchase answered paid.
    // Hears the billing answers the pay manager's object receives.
    class BillingAnswers : MonoBehaviour
    {
        public List<string> m_Answers = new List<string>();
        void CallBack_BillingResult(string kResult) { m_Answers.Add(kResult); }
    }

    [Fact]
    public void CandyPackThroughSmsEndsUnpaidWithTheFailureWindow()
    {
        Boot();
        Get<CurrencyUIController>().OnClick_BuyCandyItem(1);
        Assert.True(Named("m_ReminderFailWindow").activeSelf);
        Assert.Equal(0, Data.m_nCandyNums);
        Assert.False(Named("m_Reminder_Candy_or_Gem").activeSelf);
    }

    [Fact]
    public void PaidNewSoldierGiftAddsCandyGemsAndBombAndSavesThem()
    {
        Boot();
        MakePaid();
        Get<CurrencyUIController>().OnClick_Buy_NewSoliderGift();
        Assert.True(Named("m_CongratsWin_GiftType_01").activeSelf);
        Assert.False(Named("m_ReminderFailWindow").activeSelf);
        Restart();
        Assert.Equal(1500, Data.m_nCandyNums);
        Assert.Equal(12, Data.m_nGemNums);
        Assert.Equal(1, Data.m_ItemNums[(int)ITEM_TYPE.ITEM_BOMB]);
        Assert.True(Data.m_bIsGiftBought);
    }

    [Fact]
    public void GameBaseChannelBillsThroughCmBillingUnpaid()
    {
        Boot(channel: PAY_CHANNEL.PC_GAME_BASE);
        Assert.IsType<PayGameBase>(PGIAPManager.sharedInstance.payInfo);
        BillingAnswers answers = PGIAPManager.sharedInstance.gameObject.AddComponent<BillingAnswers>();
        Get<CurrencyUIController>().OnClick_BuyGemItem(2);
        Assert.Equal(new[] { "001|0" }, answers.m_Answers);
        Assert.True(Named("m_ReminderFailWindow").activeSelf);
        Assert.Equal(0, Data.m_nGemNums);
    }

    [Fact]
    public void UnlockPurchasesUnpaidLeaveLocksAndPaidOpenLevelsAndSurvival()
    {
        Boot();
        MainGameUIController main = Get<MainGameUIController>();
        main.OnClick_SelectLevel(5);
        Assert.True(Named("m_Win_UnLockAllLevel").activeSelf);
        main.OnClick_UnlockAllLevel();
        main.OnClick_SelecetSurvivalMode();
        Assert.True(Named("windowSurvivalModeLocked").activeSelf);
        main.OnClick_UnlockSurvivalMode();
        Assert.True(Named("m_ReminderFailWindow").activeSelf);
        Assert.False(Data.m_IsAllLevelUnLocked || Data.m_IsSurvivalModeUnLocked);

        MakePaid();
        main.OnClick_UnlockAllLevel();
        main.OnClick_UnlockSurvivalMode();
        Assert.True(Named("m_UnlockSurvival_CongratsWin").activeSelf);
        Restart();
        Assert.True(Data.m_IsAllLevelUnLocked && Data.m_IsSurvivalModeUnLocked);
        Get<MainGameUIController>().OnClick_SelectLevel(50);
        Run(0.1f);
        Assert.Equal("Game", Application.loadedLevelName);
        Assert.Equal(50, Data.m_nCurrentSelectLevel);
    }

    [Fact]
    public void InterstitialShowsTheMenuColliderUntilDismissed()
    {
        Boot();
        Data.m_bIsGot = true;
        MainGameUIController main = Get<MainGameUIController>();
        main.OnClick_PlayGame();     // caches an ad if none is, else shows it
        main.OnClick_PlayGame();
        Assert.Equal("Interstitial", Chartboost.hostAdOnScreen);
        Assert.True(Named("BgCollider").activeSelf);
        Assert.True(Named("m_Collider").activeSelf);
        Chartboost.hostCloseAd();
        Assert.False(Named("BgCollider").activeSelf);
        Assert.False(Named("m_Collider").activeSelf);
    }
}
