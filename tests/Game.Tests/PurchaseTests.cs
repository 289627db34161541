/*
 * Checks that the shop and unlock buttons leave the player's goods and locks unchanged and open
 * the failure reminder while billing stays unpaid, and that they grant goods and show
 * congratulation windows after MakePaid. Paid results are checked again after Restart, so the
 * tests show they were saved and not only held in memory. One test boots on the game-base channel
 * and confirms that the pay manager's payInfo is a PayGameBase before it buys.
 */
using UnityEngine;
using Xunit;

// Purchases through the pay manager: unpaid as billing answers, paid where test code makes it so.
public class PurchaseTests : GameTest
{
    [Fact]
    public void CandyPackThroughSmsEndsUnpaidWithTheFailureWindow()
    {
        Boot();
        Get<CurrencyUIController>().OnClick_BuyCandyItem(1);
        Assert.True(Named("m_ReminderFailWindow").activeSelf);
        // A count of zero shows that the unpaid pack was not credited.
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
        // The values asserted below are read after Restart, so they show that the gift was
        // persisted.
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
        Get<CurrencyUIController>().OnClick_BuyGemItem(2);
        Assert.True(Named("m_ReminderFailWindow").activeSelf);
        Assert.False(Named("m_Reminder_Candy_or_Gem").activeSelf);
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
        // Neither flag may be set while billing is unpaid.
        Assert.False(Data.m_IsAllLevelUnLocked || Data.m_IsSurvivalModeUnLocked);

        MakePaid();
        main.OnClick_UnlockAllLevel();
        main.OnClick_UnlockSurvivalMode();
        Assert.True(Named("m_UnlockSurvival_CongratsWin").activeSelf);
        Restart();
        Assert.True(Data.m_IsAllLevelUnLocked && Data.m_IsSurvivalModeUnLocked);
        // Level 50 can be selected only because the paid unlock opened all levels; Run gives the
        // scene change 0.1 s to happen.
        Get<MainGameUIController>().OnClick_SelectLevel(50);
        Run(0.1f);
        Assert.Equal("Game", Application.loadedLevelName);
        Assert.Equal(50, Data.m_nCurrentSelectLevel);
    }
}
