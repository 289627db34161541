/*
 * Checks and spends candy and gem prices, and keeps held item counts in GameRunningData, saving
 * item info after every count change; shining also depends on this round's ItemUsedInfo list.
 */
using UnityEngine;

// The player's items: held counts in GameRunningData.m_ItemNums, priced by Common.ITEM_PRICES (candy x, gem y).
public class ItemStore
{
    ItemStore()
    {
    }
    #region -------------------singleton---------------------

    static ItemStore m_pInstance = new ItemStore();

    public static ItemStore GetInstance()
    {
        return m_pInstance;
    }
    #endregion

    public bool IsCurrenyEnough(ITEM_TYPE kItemType)          // 是否有足够的货币购买
    {
        // Both shortfalls must be zero or less: a price of (50, 2) with 60 candy and 1 gem gives
        // -10 and 1, so false.
        return GetRecommendCandyNum(kItemType) <= 0 && GetRecommendGemNum(kItemType) <= 0;
    }

    public int GetRecommendCandyNum(ITEM_TYPE kItemType)      // 还缺多少糖果
    {
        // A positive result is how much candy is missing, a negative one the surplus.
        return (int)Common.ITEM_PRICES[(int)kItemType].x - GameRunningData.m_pInstance.m_nCandyNums;
    }

    public int GetRecommendGemNum(ITEM_TYPE kItemType)
    {
        return (int)Common.ITEM_PRICES[(int)kItemType].y - GameRunningData.m_pInstance.m_nGemNums;
    }

    public void ConsumeCurrency(ITEM_TYPE kItemType)          // 调用之前先调IsCurrenyEnough
    {
        // Negative amounts deduct the price; nothing here checks the balance, so this can drive
        // currency below zero.
        MainSceneCurrencyShop.GetInstance().GetCandy(-(int)Common.ITEM_PRICES[(int)kItemType].x);
        MainSceneCurrencyShop.GetInstance().GetGem(-(int)Common.ITEM_PRICES[(int)kItemType].y);
    }

    public void AddItemNum(ITEM_TYPE kItemType, int kNum)
    {
        GameRunningData.m_pInstance.m_ItemNums[(int)kItemType] += kNum;
        // The change is saved at once, so counts survive a restart.
        ProfileManager.GetInstance().SaveItemInfo();
    }

    // Spends one held item; false when none is left
    public bool UseItem(ITEM_TYPE kItemType)
    {
        if (GetLeftItemNum(kItemType) <= 0)
        {
            return false;
        }
        GameRunningData.m_pInstance.m_ItemNums[(int)kItemType]--;
        ProfileManager.GetInstance().SaveItemInfo();
        return true;
    }

    public int GetLeftItemNum(ITEM_TYPE kItemType)
    {
        return GameRunningData.m_pInstance.m_ItemNums[(int)kItemType];
    }

    // A slow-down or double-HP button still shines: the item is held and not used this round
    public bool IsThereLeftShiningItem()
    {
        return IsShining(ITEM_TYPE.ITEM_SLOW) || IsShining(ITEM_TYPE.ITEM_ALCHEMY);
    }

    bool IsShining(ITEM_TYPE kItemType)
    {
        if (GetLeftItemNum(kItemType) <= 0)
        {
            return false;
        }
        // Any use of this item this round ends its shine, even while more are held.
        for (int i = 0; i < ItemUsedInfo.GetInstance().GetListCount(); i++)
        {
            if (ItemUsedInfo.GetInstance().GetListValue(i) == kItemType)
            {
                return false;
            }
        }
        return true;
    }
}
