/*
 * Drives the in-game currency shop. Buttons start store purchases through
 * PGIAPManager.sharedInstance.BuyItemTrigger, and the success callbacks add candy, gems and items
 * through MainSceneCurrencyShop and ItemStore before opening a result window. Gift offers take two
 * steps. First a ShowGift method stores the amounts and store id in fields and fills both the
 * offer window and the congratulation window. Then OnClick_GetGift buys or grants what was stored.
 * Other screens reach the controller through the static m_pInstance set in Awake and through
 * delegates assigned in Start, while OnEnable and OnDisable attach the store's billing, restore
 * and cannot-pay events.
 */
using UnityEngine;

public class CurrencyUIController : MonoBehaviour {
    /// <summary>
    /// Set in Awake; if a second instance wakes up, its Awake replaces the first.
    /// </summary>
    public static CurrencyUIController m_pInstance = null;

    /// <summary>
    /// Selects which gift window layout and congratulation window apply. GIFT_NONE (-1) is the
    /// starting value, and ShowCongratsWin logs an error if it is still set when a gift purchase
    /// succeeds.
    /// </summary>
    private enum GIFT_TYPE
    {
        GIFT_NONE = -1,
        GIFT_GEM_AND_CANDY,
        GIFT_WITH_ONEITEM,
        GIFT_WITH_TWOITEM
    }
    /// <summary>
    /// GIFT reminders take index 1 or 2. CANDY and GEM reminders take the 1-based pack index into
    /// Common.CANDY_ITEMS or Common.GEM_ITEMS.
    /// </summary>
    public enum BUY_ITEM_TYPE
    { 
        GIFT,
        CANDY,
        GEM
    }

    public GameObject m_MysteryGiftWindow;

    // 提醒购买的窗口
    public GameObject m_ReminderWindow;
    public UILabel m_ReminderLbl;

    public GameObject m_RecommendItemWin;
    public UILabel m_RecommendTitleLbl;
    public UILabel m_RecommendContentLbl;
    /// <summary>
    /// Combined pack index from GetNeedBuyItem: 1-3 are candy packs, 4-6 are gem packs, and 0 means
    /// the type was neither. It is -1 until a recommendation has been opened.
    /// </summary>
    private int m_RecommendItemIndex = -1;

    public UILabel m_CandyNum;
    public UILabel m_GemNum;

    private GameObject m_MysterySprite;
    private GameObject m_SpecialSprite;

    public GameObject m_MysterySprite_Android;
    public GameObject m_MysterySprite_IOS;

    public GameObject m_SpecialSprite_Android;
    public GameObject m_SpecialSprite_IOS;

    public UILabel m_DeletedPrice_Gift;
    public UILabel m_CurrentPrice_Gift;

    // 购买失败的窗口
    public GameObject m_ReminderFailWindow;

    // Buy Process
    public GameObject m_ProcessingWindow;

    // Window_NoMatchID
    public GameObject m_NothingRestoreWindow;

    // Window_ConnectStoreFailed
    public GameObject m_CannotConnectToStoreWindow;

    // Window_RestoreSucceed
    public GameObject m_RestoreSuccessWindow;

    // 购买成功的窗口
    public GameObject m_Reminder_SpecialWin;
    public GameObject m_Reminder_Candy_or_Gem;
    public UILabel m_Candy_Or_GemNumLbl;

    /// <summary>
    /// These UILocalize components are fetched in Start from the matching labels, so methods that
    /// set their value need Start to have run first.
    /// </summary>
    private UILocalize m_ReminderSucLoc;
    private UILocalize m_RecommendItemTitleLoc;
    private UILocalize m_RecommendItemContentLoc;
    private UILocalize m_Candy_or_GemLoc;

    // 新手礼包
    public GameObject m_001GiftObj;


    #region FOE的礼包

    public GameObject m_Win_Gift_GemAndCandy;      //免费的礼包
    public GameObject m_Win_Gift_OneItem;   //带一个道具的礼包
    public GameObject m_Win_Gift_Supremacy;       // pk_foe_gift

    /// <summary>
    /// Store product id of the gift on display, passed to BuyItemTrigger: 1 for the 0.01 gift, 2
    /// new soldier, 3 angel, 4 supremacy. The free gift uses -1, which is granted without a store
    /// call.
    /// </summary>
    private int m_GiftIndex;

    #region 只有 糖+钻石 的礼包

    public UISprite m_GiftType_0_SpriteLogo;
    public UILabel m_GiftType_0_GemNumLbl;
    public UILabel m_GiftType_0_CandyNumLbl;

    public UILabel m_GiftType_0_Description;

    public GameObject m_CongratsWin_GiftType_00;
    public UILabel m_Congrats_0_CandyLbl;
    public UILabel m_Congrats_0_GemLbl;

    public UILabel m_BuyLbl;

    #endregion

    #region 包含糖钻、和一种道具的礼包

    public UISprite m_GiftType_1_SpriteLogo;
    public UILabel m_GiftType_1_GemNumLbl;
    public UILabel m_GiftType_1_CandyNumLbl;
    public UILabel m_GiftType_1_ItemNum;
    public UILabel m_GiftType_1_Content;

    /// <summary>
    /// Item count for the one-item layout; InitGiftWinUI stores it as the bomb count in GiftData.
    /// </summary>
    private int m_OneItemNum;

    public GameObject m_CongratsWin_GiftType_01;
    public UILabel m_Congrats_1_GemNumLbl;
    public UILabel m_Congrats_1_CandyNumLbl;
    public UILabel m_Congrats_1_ItemNum;

    public GameObject m_AngelWing;


    #endregion

    #region 包含糖钻、和两种道具的礼包

    public UILabel m_GiftType_2_GemNumLbl;
    public UILabel m_GiftType_2_CandyNumLbl;
    public UILabel m_GiftType_2_ItemNum_First;
    public UILabel m_GiftType_2_ItemNum_Second;

    /// <summary>
    /// These become the slow and alchemy counts in GiftData for the two-item layout.
    /// </summary>
    private int m_FirstItemNum;
    private int m_SecondItemNum;

    public GameObject m_CongratsWin_GiftType_02;
    public UILabel m_Congrats_2_GemNumLbl;
    public UILabel m_Congrats_2_CandyNumLbl;
    public UILabel m_Congrats_2_ItemNum_First;
    public UILabel m_Congrats_2_ItemNum_Second;
 

    #endregion

    private int m_Gift_GemNum;
    private int m_Gift_CandyNum;

    /// <summary>
    /// Snapshot of the amounts that CallBack_BuyGiftSucceed grants. It stays null until
    /// InitGiftWinUI first runs, so a ShowGift method must run before OnClick_GetGift.
    /// </summary>
    private GiftData m_CurGfitData;

    private string m_GiftLogoName = string.Empty;
    private GIFT_TYPE m_CurSelectedGiftType = GIFT_TYPE.GIFT_NONE;

    /// <summary>
    /// True only after OnClick_ShowGift001; it tells the success callback to mark the 0.01 gift
    /// bought and hide its button. Every other gift path clears it.
    /// </summary>
    private bool m_bIsCurrentGift001;

    #endregion

    #region 购买道具（糖、钻、礼包）相关

    /// <summary>
    /// Buys 1-based candy pack kItemIndex with store id kItemIndex + 9, so packs 1-3 map to ids
    /// 10-12. On success it adds Common.CANDY_ITEMS[kItemIndex - 1], refreshes the label and shows
    /// the reminder. On failure the fail window opens.
    /// </summary>
    public void OnClick_BuyCandyItem(int kItemIndex)
    {
        if (kItemIndex > 3)
        {
            Debug.LogError("没有这个道具");
        }

        PGIAPManager.sharedInstance.BuyItemTrigger(kItemIndex + 9, 
            (PayItem payItem) => { 
                Debug.Log("OnClick_BuyCandyItem Success:" + kItemIndex); 
                MainSceneCurrencyShop.GetInstance().GetCandy(Common.CANDY_ITEMS[kItemIndex - 1]);
                m_CandyNum.text = "x " + GameRunningData.m_pInstance.m_nCandyNums.ToString();

                // 购买成功后显示购买成功的窗口
                ShowReminderWindow(BUY_ITEM_TYPE.CANDY, kItemIndex);
            },
            (PayItem payItem) => {
                Debug.Log("OnClick_BuyCandyItem Failed:" + kItemIndex);
                m_ReminderFailWindow.SetActive(true);

            }
        );
    }

    /// <summary>
    /// Gem version of OnClick_BuyCandyItem, using store id kItemIndex + 12, so packs 1-3 are ids
    /// 13-15. Indices above 3 stop before any store call.
    /// </summary>
    public void OnClick_BuyGemItem(int kItemIndex)
    {
        if (kItemIndex > 3)
        {
            Debug.LogError("没有这个道具");
            return;
        }

        PGIAPManager.sharedInstance.BuyItemTrigger(kItemIndex + 12, 
            (PayItem payItem) => { 
                Debug.Log("OnClick_BuyGemItem Success:" + kItemIndex);
                MainSceneCurrencyShop.GetInstance().GetGem(Common.GEM_ITEMS[kItemIndex - 1]);
                m_GemNum.text = "x " + GameRunningData.m_pInstance.m_nGemNums.ToString();

                ShowReminderWindow(BUY_ITEM_TYPE.GEM, kItemIndex);
            },
            (PayItem payItem) => {
                Debug.Log("OnClick_BuyGemItem Failed:" + kItemIndex);
                m_ReminderFailWindow.SetActive(true);
            }
        );
    }

    // process
    public void CallBack_BillingStart(PayItem payItem)
    {
    }

    /// <summary>
    /// Attached to PGIAPManager.OnBillingFinished in OnEnable. It hides the processing window
    /// whether or not billing succeeded; outcome windows come from the per-purchase callbacks.
    /// </summary>
    public void CallBack_BillingFinished(PayItem payItem, bool success)
    {
        Debug.Log("CallBack_BillingFinished :, result:" + success);
        m_ProcessingWindow.SetActive(false);
    }

    // cannnot_connect
    public void CallBack_CannotConnectStore(PayItem kPayItem)
    {
        Debug.Log("CallBack_CannotConnectStore");
        m_CannotConnectToStoreWindow.SetActive(true);
    }

    // restore
    public void CallBack_RestoreResult(params string[] strs)
    {
        // Only strs[0] is read, so the event must pass at least one string. A value starting with
        // "True" counts as success; anything else opens the nothing-to-restore window.
        Debug.Log("CallBack_RestoreResult :" + strs[0]);
        m_ProcessingWindow.SetActive(false);

        if (strs[0].StartsWith("True"))
        {
        }
        else
        {
            Debug.Log("CallBack_RestoreResult : false");
            // 购买不成功显示无法恢复的窗口 -> 没匹配到物品ID
            m_NothingRestoreWindow.SetActive(true);
        }
    }

    private void Refresh_GiftUI()
    {
    }

    /// <summary>
    /// Redraws both balance labels from GameRunningData in the same "x N" form the purchase
    /// callbacks use.
    /// </summary>
    private void Refresh_CurrencyUI()
    {
        m_CandyNum.text = "x " + GameRunningData.m_pInstance.m_nCandyNums.ToString();
        m_GemNum.text = "x " + GameRunningData.m_pInstance.m_nGemNums.ToString();
    }

    #endregion

    #region 显示各种window(礼包、购买成功、购买失败、恢复购买成功、恢复购买失败等等)
    public void MSG_InitGitfState()
    {
        if(GameRunningData.m_pInstance.m_bIsGiftBought)
        {
            Refresh_GiftUI();
        }
    }

    public void Show_MysteryGiftWindow()
    {
        MainSceneSoundController.m_pInstance.PlaySoundByName("Window_Prize_Money");
        m_MysteryGiftWindow.SetActive(true);
    }

    public void OnClick_Cancel()
    {
        m_MysteryGiftWindow.SetActive(false);
    }

    /// <summary>
    /// Buys the new soldier gift from the mystery window with store id 2. Unlike OnClick_GetGift,
    /// its success callback grants Common.GIFT_SOLIDER directly (candy, gems, bombs). It then loads
    /// the same amounts into the gift fields so InitGiftWinUI fills the one-item congratulation
    /// window before it is shown.
    /// </summary>
    public void OnClick_Buy_NewSoliderGift()
    {
        m_MysteryGiftWindow.SetActive(false);
        PGIAPManager.sharedInstance.BuyItemTrigger(2,
            (PayItem payItem) => { 
                Debug.Log("OnClick_Buy_MysteryGift Success: true");
                MainSceneCurrencyShop.GetInstance().GetCandy(Common.GIFT_SOLIDER[0]);
                MainSceneCurrencyShop.GetInstance().GetGem(Common.GIFT_SOLIDER[1]);
                ItemStore.GetInstance().AddItemNum(ITEM_TYPE.ITEM_BOMB, Common.GIFT_SOLIDER[2]);

                // Once set, this flag makes OnClick_Restore report that there is nothing to
                // restore.
                GameRunningData.m_pInstance.m_bIsGiftBought = true;

                // 根据购买的内容设置对应的GiftType，存储相关数据，显示礼包内容窗口
                m_MysteryGiftWindow.SetActive(false);
                m_bIsCurrentGift001 = false;
                m_Gift_CandyNum = Common.GIFT_SOLIDER[0];
                m_Gift_GemNum = Common.GIFT_SOLIDER[1];
                m_OneItemNum = Common.GIFT_SOLIDER[2];
                m_GiftLogoName = Common.GIFT_LOGO_NAMES[2];

                m_CurSelectedGiftType = GIFT_TYPE.GIFT_WITH_ONEITEM;

                InitGiftWinUI(m_CurSelectedGiftType);

                m_CongratsWin_GiftType_01.SetActive(true);
                // Called after the grant and the flag change, so the save sees the new state.
                ProfileManager.GetInstance().SaveGiftProfile();

                Refresh_CurrencyUI();
            },
            (PayItem payItem) => {
                Debug.Log("OnClick_Buy_MysteryGift Failed:" + 1);
                m_ReminderFailWindow.SetActive(true);
            }
        );
    }

    // kType 表示是礼包类型还是糖果类型
    // kIndex 表示是糖果几还是礼包几
    public void ShowReminderWindow(BUY_ITEM_TYPE kType, int kIndex)
    {
        string str = string.Empty;
        
        // GIFT index 1 uses the plain reminder window with the Success_Mystery text, and index 2
        // opens the special window. Any other gift index shows nothing but still plays the sound.
        if (kType == BUY_ITEM_TYPE.GIFT)
        {
            if (kIndex == 1)
            {
                m_ReminderWindow.SetActive(true);
                m_ReminderSucLoc.value = Localization.Get("Success_Mystery");
            }
            if (kIndex == 2)
            {                
                m_Reminder_SpecialWin.SetActive(true);
            }
        }
        else if (kType == BUY_ITEM_TYPE.CANDY)
        {
            m_Reminder_Candy_or_Gem.SetActive(true);
            m_Candy_or_GemLoc.value = Localization.Get("Success_Candy");

            // The 1-based pack index is shifted to 0-based to read the count; for example, kIndex
            // 2 reads Common.CANDY_ITEMS[1]. The localized text is assigned first, then the count
            // is passed to LabelTool.ReplaceLblStr.
            LabelTool.ReplaceLblStr(m_Candy_Or_GemNumLbl, new string[]{Common.CANDY_ITEMS[kIndex-1].ToString()});
        }
        else if (kType == BUY_ITEM_TYPE.GEM)
        {
            m_Reminder_Candy_or_Gem.SetActive(true);
            m_Candy_or_GemLoc.value = Localization.Get("Success_Gem");
            LabelTool.ReplaceLblStr(m_Candy_Or_GemNumLbl, new string[]{Common.GEM_ITEMS[kIndex-1].ToString()});
        }

        MainSceneSoundController.m_pInstance.PlaySoundByName("Window_Prize_Money");
    }

    /// <summary>
    /// Adds size candies from an outside reward and writes an English message straight into
    /// m_ReminderLbl, without going through Localization.
    /// </summary>
    public void CallBack_ReminderTapJoyWindow(int size)
    {
        Debug.Log("CallBack_ReminderTapJoyWindow Success:" + size);
        MainSceneCurrencyShop.GetInstance().GetCandy(size);
        m_CandyNum.text = "x " + GameRunningData.m_pInstance.m_nCandyNums.ToString();

        m_ReminderLbl.text = "Tapjoy:You just obtained\n" + size + " candies .\nHave fun!";
        m_ReminderWindow.SetActive(true);
    }

    /// <summary>
    /// Shared close handler for eight reminder and store-status windows. It deactivates all of
    /// them, so one close button works for whichever is open.
    /// </summary>
    public void OnClick_CloseReminderWindow()
    {
        m_ReminderWindow.SetActive(false);
        m_ReminderFailWindow.SetActive(false);
        m_ProcessingWindow.SetActive(false);
        m_NothingRestoreWindow.SetActive(false);
        m_CannotConnectToStoreWindow.SetActive(false);
        m_RestoreSuccessWindow.SetActive(false);
        m_Reminder_SpecialWin.SetActive(false);
        m_Reminder_Candy_or_Gem.SetActive(false);
    }

    /// <summary>
    /// Shows the Chartboost more-apps page at the default location.
    /// </summary>
    public void OnClick_MoreGames()
    {
        ChartboostSDK.Chartboost.showMoreApps(ChartboostSDK.CBLocation.Default);
    }

    /// <summary>
    /// If the gift flag is already set, it reports nothing to restore at once. Otherwise it only
    /// opens the processing window, which CallBack_RestoreResult or CallBack_BillingFinished later
    /// hide; this method itself makes no store call.
    /// </summary>
    public void OnClick_Restore()
    {
        Debug.Log("OnClick_Restore");
        if (GameRunningData.m_pInstance.m_bIsGiftBought)
        {
            m_NothingRestoreWindow.SetActive(true);
            return;
        }
        m_ProcessingWindow.SetActive(true);
    }

    #endregion

    #region 购买道具（糖、钻、礼包）相关之推荐购买的实现

    /// <summary>
    /// Returns the first pack, in array order, whose count covers kNeedNum, as a combined index:
    /// candy packs map to 1-3 and gem packs to 4-6. For example, if Common.GEM_ITEMS[0] is below
    /// the need and GEM_ITEMS[1] is not, the loop stops at i = 1 and returns 5. If no pack covers
    /// the need, the third pack is used (3 or 6). Other types log an error and return 0.
    /// </summary>
    private int GetNeedBuyItem(BUY_ITEM_TYPE kNeedType, int kNeedNum)
    {
        int nRtn = 0;
        if (kNeedType == BUY_ITEM_TYPE.CANDY)
        {
            for (int i = 0; i < 3; i++)
            {
                if (Common.CANDY_ITEMS[i] >= kNeedNum)
                {
                    nRtn = i + 1;
                    break;
                }
            }
            if(nRtn == 0)
            nRtn = 3;
        }
        else if (kNeedType == BUY_ITEM_TYPE.GEM)
        {
            for (int i = 0; i < 3; i++)
            {
                if (Common.GEM_ITEMS[i] >= kNeedNum)
                {
                    nRtn = i + 4;
                    break;
                }
            }
            if (nRtn == 0)
                nRtn = 6;
        }
        else
        {
            Debug.LogError("没有这种东西！");
        }
        return nRtn;
    }

    /// <summary>
    /// Opens the shortage dialog and stores the recommended index for OnClick_BuyRecommendItem. It
    /// sets the title and body localization, then passes the needed amount, the pack price with two
    /// decimals and the pack count. Gem indices are 4-6, so subtracting 4 gives the 0-based array
    /// slot.
    /// </summary>
    public void OpenRecommendItemWin(BUY_ITEM_TYPE kNeedType, int kNeedNum)
    {
        m_RecommendItemWin.SetActive(true);
        int nIndex = GetNeedBuyItem(kNeedType,kNeedNum);
        m_RecommendItemIndex = nIndex;

        if (kNeedType == BUY_ITEM_TYPE.CANDY)
        {
            m_RecommendItemTitleLoc.value = Localization.Get("NOT_ENOUGH_CANDY");
            m_RecommendItemContentLoc.value = Localization.Get("Need_More_Candies");

            LabelTool.ReplaceLblStr(m_RecommendContentLbl, new string[]{kNeedNum.ToString(),Common.CANDY_PRICES[nIndex - 1].ToString("f2"),Common.CANDY_ITEMS[nIndex - 1].ToString()});

        }
        else if (kNeedType == BUY_ITEM_TYPE.GEM)
        {
            m_RecommendItemTitleLoc.value = Localization.Get("NOT_ENOUGH_GEM");
            m_RecommendItemContentLoc.value = Localization.Get("Need_More_Gems");

            LabelTool.ReplaceLblStr(m_RecommendContentLbl, new string[]{kNeedNum.ToString(),Common.GEM_PRICES[nIndex - 4].ToString("f2"),Common.GEM_ITEMS[nIndex - 4].ToString()});
        }
        else
        {
            Debug.LogError("没有这种东西！");
        }

        MainSceneSoundController.m_pInstance.PlaySoundByName("Button_Fail");
    }

    /// <summary>
    /// Splits the combined index back into a pack: 1-3 go to the candy purchase unchanged, and 4-6
    /// have 3 subtracted. For example, 5 buys gem pack 2 (store id 14). The dialog closes right
    /// away; the result arrives later through the purchase callbacks.
    /// </summary>
    public void OnClick_BuyRecommendItem()
    {
        if (m_RecommendItemIndex <= 3)
        {
            OnClick_BuyCandyItem(m_RecommendItemIndex);
        }
        else
        {
            OnClick_BuyGemItem(m_RecommendItemIndex - 3);
        }
        OnClick_CloseRecommendWin();
    }

    public void OnClick_CloseRecommendWin()
    {
        m_RecommendItemWin.SetActive(false);
    }

    
    #endregion

    #region UILocalization

    /// <summary>
    /// Each label is expected to carry a UILocalize component; these are the targets later assigned
    /// by ShowReminderWindow and OpenRecommendItemWin.
    /// </summary>
    private void InitDynamicLblLocalization()
    {
        m_ReminderSucLoc = m_ReminderLbl.GetComponent<UILocalize>();
        m_RecommendItemTitleLoc = m_RecommendTitleLbl.GetComponent<UILocalize>();
        m_RecommendItemContentLoc = m_RecommendContentLbl.GetComponent<UILocalize>();
        m_Candy_or_GemLoc = m_Candy_Or_GemNumLbl.GetComponent<UILocalize>();
    }

    private void InitLocal()
    {
        InitDynamicLblLocalization();
    }

    #endregion

    #region 关闭购买成功的Window

    /// <summary>
    /// Closes all three congratulation windows, whichever one ShowCongratsWin opened.
    /// </summary>
    public void OnClick_CloseCongratsWin()
    {
        m_CongratsWin_GiftType_00.SetActive(false);
        m_CongratsWin_GiftType_01.SetActive(false);
        m_CongratsWin_GiftType_02.SetActive(false);
    }

    #endregion

    #region 显示相应的购买成功窗口

    private void ShowCongratsWin_GiftType_00()
    {
        m_CongratsWin_GiftType_00.SetActive(true);
    }

    private void ShowCongratsWin_GiftType_01()
    {
        m_CongratsWin_GiftType_01.SetActive(true);
    }

    private void ShowCongratsWin_GiftType_02()
    {
        m_CongratsWin_GiftType_02.SetActive(true);
    }

    /// <summary>
    /// Opens the congratulation window for the layout last prepared by a ShowGift method;
    /// InitGiftWinUI already filled its labels.
    /// </summary>
    private void ShowCongratsWin()
    {
        switch (m_CurSelectedGiftType)
        { 
            case GIFT_TYPE.GIFT_GEM_AND_CANDY:
                ShowCongratsWin_GiftType_00();
                break;
            case GIFT_TYPE.GIFT_WITH_ONEITEM:
                ShowCongratsWin_GiftType_01();
                break;
            case GIFT_TYPE.GIFT_WITH_TWOITEM:
                ShowCongratsWin_GiftType_02();
                break;
            default:
                Debug.LogError("没有这种类型的礼包");
                break;
        }
    }


    #endregion

    #region 初始化0.01元礼包状态和显示

    /// <summary>
    /// The 0.01 gift button stays visible only until GameRunningData records that gift as bought.
    /// The null check lets scenes without the button skip this.
    /// </summary>
    private void Init001GiftState()
    {
        Debug.Log("是否需要显示0.01元大礼包按钮 :" + !GameRunningData.m_pInstance.m_bIs001GiftBought);
        if (m_001GiftObj != null)
            m_001GiftObj.SetActive(!GameRunningData.m_pInstance.m_bIs001GiftBought);
    }
    
    #endregion

    #region 礼包(0.01、免费、新手、天使、法师)的相关显示和购买逻辑

    /// <summary>
    /// Prepares the 0.01 gift: candy and gems only, logo 0, store id 1. It sets m_bIsCurrentGift001
    /// so the success callback hides the button.
    /// </summary>
    public void OnClick_ShowGift001()
    {
        Debug.Log(">>>>>>>>OnClick_ShowGift001 11111");
        m_Gift_CandyNum = Common.GIFT_001[0];
        m_Gift_GemNum = Common.GIFT_001[1];
        m_GiftLogoName = Common.GIFT_LOGO_NAMES[0];

        m_GiftType_0_Description.text = "[e7d299]只要[-]0.01元[e7d299]有木有!\n幸福总是来得太突然[-]";

        // 设置礼包的类型
        m_CurSelectedGiftType = GIFT_TYPE.GIFT_GEM_AND_CANDY;

        InitGiftWinUI(m_CurSelectedGiftType);

        // 显示相应的礼包
        m_Win_Gift_GemAndCandy.SetActive(true);
        m_bIsCurrentGift001 = true;

        m_GiftIndex = 1; // 购买0.01元礼包


        m_BuyLbl.text = "购买";
        Debug.Log(">>>>>>>>OnClick_ShowGift001 22222");
    }

    /// <summary>
    /// Free gift with the same candy-and-gem layout. An m_GiftIndex of -1 makes OnClick_GetGift
    /// grant it without a store call, and the button text changes to the claim wording.
    /// </summary>
    public void ShowGift_Free()
    {
        m_bIsCurrentGift001 = false;
        m_Gift_CandyNum = Common.GIFT_FREE[0];
        m_Gift_GemNum = Common.GIFT_FREE[1];
        m_GiftLogoName = Common.GIFT_LOGO_NAMES[1];

        m_GiftType_0_Description.text = "[e7d299]把取消放在一个免费的礼包上,我也是醉了...[-]";

        m_CurSelectedGiftType = GIFT_TYPE.GIFT_GEM_AND_CANDY;
        InitGiftWinUI(m_CurSelectedGiftType);

        m_Win_Gift_GemAndCandy.SetActive(true);
        m_GiftIndex = -1; // 无效值，不购买任何礼包

        m_BuyLbl.text = "领取";
    }

    /// <summary>
    /// New soldier offer in the one-item layout; Common.GIFT_SOLIDER supplies candy, gems and the
    /// item count at indices 0-2.
    /// </summary>
    public void ShowGift_NewSolider()
    {
        m_bIsCurrentGift001 = false;
        m_Gift_CandyNum = Common.GIFT_SOLIDER[0];
        m_Gift_GemNum   = Common.GIFT_SOLIDER[1];
        m_OneItemNum    = Common.GIFT_SOLIDER[2];
        m_GiftLogoName  = Common.GIFT_LOGO_NAMES[2];
        
        m_CurSelectedGiftType = GIFT_TYPE.GIFT_WITH_ONEITEM;
        InitGiftWinUI(m_CurSelectedGiftType);

        m_Win_Gift_OneItem.SetActive(true);

        m_GiftType_1_Content.text = "如此超值礼包仅售5元哦，该升升级，购购物啦亲";

        m_GiftIndex = 2;
    }

    /// <summary>
    /// Angel offer shares the one-item window and also shows m_AngelWing, which CloseAllGiftWin
    /// hides again.
    /// </summary>
    public void ShowGift_Angel()
    {
        m_bIsCurrentGift001 = false;
        m_Gift_CandyNum = Common.GIFT_ANGEL[0];
        m_Gift_GemNum   = Common.GIFT_ANGEL[1];
        m_OneItemNum    = Common.GIFT_ANGEL[2];
        m_GiftLogoName  = Common.GIFT_LOGO_NAMES[3];
        
        m_CurSelectedGiftType = GIFT_TYPE.GIFT_WITH_ONEITEM;
        InitGiftWinUI(m_CurSelectedGiftType);

        m_AngelWing.SetActive(true);
        m_Win_Gift_OneItem.SetActive(true);
        m_GiftType_1_Content.text = "大幅优惠的天使礼包仅8元，解救你于水火之中";

        m_GiftIndex = 3;
    }

    /// <summary>
    /// Reads candy and gems from indices 0 and 1 and the two item counts from indices 3 and 4 of
    /// Common.GIFT_SUPREMACY. The logo name is not updated here, and InitGiftWinUI sets no sprite
    /// for this layout.
    /// </summary>
    public void ShowGift_Supremacy()
    {
        m_bIsCurrentGift001 = false;
        m_Gift_CandyNum = Common.GIFT_SUPREMACY[0];
        m_Gift_GemNum   = Common.GIFT_SUPREMACY[1];
        m_FirstItemNum  = Common.GIFT_SUPREMACY[3];
        m_SecondItemNum = Common.GIFT_SUPREMACY[4];

        m_CurSelectedGiftType = GIFT_TYPE.GIFT_WITH_TWOITEM;
        InitGiftWinUI(m_CurSelectedGiftType);

        m_Win_Gift_Supremacy.SetActive(true);

        m_GiftIndex = 4;
    }

    public void OnClick_GetGift()
    {
        // 游戏结束后 退出应用的标记要置为false
        GameRunningData.m_pInstance.m_bExitClicked = false;

        // Windows close before the store call, so the offer is gone while billing runs. Clearing
        // the exit flag above matters because OnClickCancelGift exits the app when it is set.
        CloseAllGiftWin();
        if (m_GiftIndex == -1)
        {
            // Free gift path: the success callback is called directly with a null PayItem, which
            // it never reads.
            CallBack_BuyGiftSucceed(null);
        }
        else
        { 
            PGIAPManager.sharedInstance.BuyItemTrigger (
                m_GiftIndex,
                new EventResultWithPayItem( CallBack_BuyGiftSucceed),
                new EventResultWithPayItem(CallBack_BuyItemFailed)
            );
        }
    }

    /// <summary>
    /// Grants the amounts saved in m_CurGfitData: candy and gems, then bomb, slow and alchemy
    /// items, with unused slots holding 0. For the 0.01 gift it records the purchase and hides its
    /// button. It then saves and shows the matching congratulation window.
    /// </summary>
    private void CallBack_BuyGiftSucceed(PayItem kPayItem)
    {
        MainSceneCurrencyShop.GetInstance().GetCandy(m_CurGfitData.m_CandyNum);
        MainSceneCurrencyShop.GetInstance().GetGem(m_CurGfitData.m_GemNum);

        ItemStore.GetInstance().AddItemNum(ITEM_TYPE.ITEM_BOMB, m_CurGfitData.m_BombNum);
        ItemStore.GetInstance().AddItemNum(ITEM_TYPE.ITEM_SLOW, m_CurGfitData.m_SlowNum);
        ItemStore.GetInstance().AddItemNum(ITEM_TYPE.ITEM_ALCHEMY, m_CurGfitData.m_DoubleNum);

        CloseAllGiftWin();
        if(m_bIsCurrentGift001)
        {
            GameRunningData.m_pInstance.m_bIs001GiftBought = true;
            m_001GiftObj.SetActive(false);
        }
            

        ProfileManager.GetInstance().SaveGiftProfile();

        ShowCongratsWin();

        MainSceneSoundController.m_pInstance.PlaySoundByName("Window_Prize_Money");

    }

    /// <summary>
    /// Closes the offer and opens the fail window; the log records the gift's store id.
    /// </summary>
    public void CallBack_BuyItemFailed(PayItem kPayItem)
    {
        Debug.Log("OnClick_BuyGemItem Failed:" + m_GiftIndex);

        CloseAllGiftWin();
        m_ReminderFailWindow.SetActive(true);
    }

    /// <summary>
    /// Hides the wing overlay along with the windows, so the angel decoration does not carry over
    /// into another offer.
    /// </summary>
    public void CloseAllGiftWin()
    {
        m_Win_Gift_GemAndCandy.SetActive(false);
        m_Win_Gift_OneItem.SetActive(false);
        m_AngelWing.SetActive(false);
        m_Win_Gift_Supremacy.SetActive(false);

        // 关闭商店的锁定Window
        MainGameUIController.m_pInstance.OnClick_CloseSurvivalLockedWindow();
        MainGameUIController.m_pInstance.OnClock_CloseUnLockWin();
    }

    /// <summary>
    /// If the exit flag is set when the offer is cancelled, it goes on to exit the app after the
    /// offer closes.
    /// </summary>
    public void OnClickCancelGift()
    {
        CloseAllGiftWin();
        if(GameRunningData.m_pInstance.m_bExitClicked)
        {
            MainGameUIController.m_pInstance.OnClick_Exit();
        }
    }

    #endregion

     /// <summary>
     /// Reports whether any gift, congratulation, failure, processing, store-connection, candy/gem
     /// reminder or recommendation window is active. The plain reminder, restore-result, special
     /// reminder and mystery gift windows are not checked.
     /// </summary>
     public bool IsThereAnyWinOpened()
     {
        // 礼包显示的Window
        if (m_Win_Gift_GemAndCandy.activeSelf || m_Win_Gift_OneItem.activeSelf || m_Win_Gift_Supremacy.activeSelf)
        {
            return true;
        }
        // 购买成功提醒Window
        if (m_CongratsWin_GiftType_01.activeSelf || m_CongratsWin_GiftType_02.activeSelf || m_CongratsWin_GiftType_00.activeSelf)
        {
            return true;
        }
        // 其他Window
        if (m_ReminderFailWindow.activeSelf || m_ProcessingWindow.activeSelf || m_CannotConnectToStoreWindow.activeSelf || m_Reminder_Candy_or_Gem.activeSelf || m_RecommendItemWin.activeSelf)
        {
            return true;
        }


        return false;
    }

     /// <summary>
     /// Writes the same amounts into the offer window and its congratulation window, so the
     /// congratulation text is ready before purchase. It also copies them into m_CurGfitData,
     /// created on first use. The one-item count goes into the bomb slot, and the two item counts
     /// into the slow and alchemy slots.
     /// </summary>
     private void InitGiftWinUI(GIFT_TYPE kType)
     {
        if (m_CurGfitData == null)
             m_CurGfitData = new GiftData();

        string strPre = "x ";
        switch (kType)
        {
            case GIFT_TYPE.GIFT_GEM_AND_CANDY:
                m_GiftType_0_CandyNumLbl.text = strPre + m_Gift_CandyNum.ToString();
                m_GiftType_0_GemNumLbl.text = strPre + m_Gift_GemNum.ToString();

                m_Congrats_0_CandyLbl.text = strPre + m_Gift_CandyNum.ToString();
                m_Congrats_0_GemLbl.text = strPre + m_Gift_GemNum.ToString();

                m_GiftType_0_SpriteLogo.spriteName = m_GiftLogoName;
                m_CurGfitData.InitGiftData(m_Gift_CandyNum, m_Gift_GemNum, 0, 0, 0);
                break;
            case GIFT_TYPE.GIFT_WITH_ONEITEM:
                m_GiftType_1_CandyNumLbl.text = strPre + m_Gift_CandyNum.ToString();
                m_GiftType_1_GemNumLbl.text = strPre + m_Gift_GemNum.ToString();
                m_GiftType_1_ItemNum.text = strPre + m_OneItemNum.ToString();

                m_Congrats_1_CandyNumLbl.text = strPre + m_Gift_CandyNum.ToString();
                m_Congrats_1_GemNumLbl.text = strPre + m_Gift_GemNum.ToString();
                m_Congrats_1_ItemNum.text = strPre + m_OneItemNum.ToString();

                m_GiftType_1_SpriteLogo.spriteName = m_GiftLogoName;
                m_CurGfitData.InitGiftData(m_Gift_CandyNum, m_Gift_GemNum, m_OneItemNum, 0, 0);
                break;
            case GIFT_TYPE.GIFT_WITH_TWOITEM:
                m_GiftType_2_CandyNumLbl.text = strPre + m_Gift_CandyNum.ToString();
                m_GiftType_2_GemNumLbl.text = strPre + m_Gift_GemNum.ToString();
                m_GiftType_2_ItemNum_First.text = strPre + m_FirstItemNum.ToString();
                m_GiftType_2_ItemNum_Second.text = strPre + m_SecondItemNum.ToString();

                m_Congrats_2_CandyNumLbl.text = strPre + m_Gift_CandyNum.ToString();
                m_Congrats_2_GemNumLbl.text = strPre + m_Gift_GemNum.ToString();
                m_Congrats_2_ItemNum_First.text = strPre + m_FirstItemNum.ToString();
                m_Congrats_2_ItemNum_Second.text = strPre + m_SecondItemNum.ToString();

                m_CurGfitData.InitGiftData(m_Gift_CandyNum, m_Gift_GemNum, 0, m_FirstItemNum, m_SecondItemNum);
                break;
            default:
                Debug.LogError("No Such Gift Type");
                break;
        }
    }

     /// <summary>
     /// Plain holder for granted amounts, reused across offers. InitGiftData overwrites all five
     /// fields, so nothing carries over from the previous gift.
     /// </summary>
     private class GiftData
     {
         public int m_CandyNum;
         public int m_GemNum;
         public int m_BombNum;
         public int m_SlowNum;
         public int m_DoubleNum;

         public GiftData()
         {

         }

         public void InitGiftData(int kCandyNum, int kGemNum, int kBombNum, int kSlowNum, int kDoubleNum)
         {
             this.m_CandyNum = kCandyNum;
             this.m_GemNum = kGemNum;
             this.m_BombNum = kBombNum;
             this.m_SlowNum = kSlowNum;
             this.m_DoubleNum = kDoubleNum;
         }
     }

    #region MonoBehaviour

    /// <summary>
    /// RegisterEvent hooks Show_MysteryGiftWindow and OpenRecommendItemWin into other controllers.
    /// InitLocal must run before any reminder or recommendation window opens.
    /// </summary>
    void Start()
    {
        RegisterEvent();

        InitCurrencyShop();

        InitLocal();

        Init001GiftState();

    }

    /// <summary>
    /// Chooses the platform's mystery and special sprites; on platforms other than Android and iOS
    /// both stay null.
    /// </summary>
    private void InitCurrencyShop()
    {
        if (SwitchController.m_pInstance.m_platform == _PlatForm.ANDROID)
        {
            m_MysterySprite = m_MysterySprite_Android;
            m_SpecialSprite = m_SpecialSprite_Android;
        }
        else if(SwitchController.m_pInstance.m_platform == _PlatForm.IOS)
        {
            m_MysterySprite = m_MysterySprite_IOS;
            m_SpecialSprite = m_SpecialSprite_IOS;
        }
    }

    /// <summary>
    /// Static events would keep calling a disabled or destroyed controller, so every subscription
    /// added here is removed in OnDisable.
    /// </summary>
    void OnEnable()
    {
        PGIAPManager.OnBillingStart += CallBack_BillingStart;
        PGIAPManager.OnBillingFinished += CallBack_BillingFinished;
        PGIAPManager.OnRestoreFinished += CallBack_RestoreResult;
        PGIAPManager.OnCannotPay += CallBack_CannotConnectStore;
    }

    void OnDisable()
    {
        PGIAPManager.OnBillingStart -= CallBack_BillingStart;
        PGIAPManager.OnBillingFinished -= CallBack_BillingFinished;
        PGIAPManager.OnRestoreFinished -= CallBack_RestoreResult;
        PGIAPManager.OnCannotPay -= CallBack_CannotConnectStore;
    }

    /// <summary>
    /// Plain assignment rather than +=, so each delegate holds only this controller's handler, and
    /// a later controller replaces it.
    /// </summary>
    private void RegisterEvent()
    {
        MainGameUIController.delegate_ShowGiftWindow = Show_MysteryGiftWindow;
        UpgradeUIController.delegate_OpenRecommendWin = OpenRecommendItemWin;
        ShopUIController.delegate_ShowRecommendWin = OpenRecommendItemWin;
    }

    void Awake()
    { 
        m_pInstance = this;
    }

    #endregion
}
