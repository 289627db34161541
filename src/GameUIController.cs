/*
 * Drives the in-level UI of a Unity game: the playing HUD, the pause menu, the win and game-over
 * screens, tutorial tips, gift and purchase windows, and the exits back to the Main scene. Awake
 * wires this component's methods into static delegates and events owned by the level, enemy, drop
 * and item classes, so those classes push UI updates here. A win or loss is recorded in
 * GameRunningData, then counters are armed that Update advances every frame to roll the score and
 * earned candy and gem labels up from zero. Chartboost ads are shown on pause and on Next, and
 * PGIAPManager billing events are subscribed only while the component is enabled.
 */
using System.Collections;
using UnityEngine;
using ChartboostSDK;

public class GameUIController : MonoBehaviour
{
    public GameObject m_GameWinWindow;
    public GameObject m_SurviveOverWindow;

    /// <summary>
    /// Set to ShowTips in InitDelegate during Awake, so other code can open a tip by its 1-based
    /// number through this static field.
    /// </summary>
    public static Delegate_ShowTip delegate_ShowTip;
    public delegate void Delegate_ShowTip(int kNum);
    public delegate int delegate_getCanUpgradeNum();
    public delegate int Delegate_ResultWithNoParam();

    /// <summary>
    /// Read only, never assigned, by this class; when null, the upgrade notice and its red dot get
    /// no count from it.
    /// </summary>
    public static delegate_getCanUpgradeNum delegate_canUpgrade;
    /// <summary>
    /// Read only by Refresh_ShopRedNotice; when null, the shop red dot is left in whatever state it
    /// already had.
    /// </summary>
    public static Delegate_ResultWithNoParam delegate_GetShopRedNoticCount;

    public GameObject m_GameOverWindow;

    public GameObject m_GamePauseWindow;

    public GameObject m_GamePlayingWindow;

    public GameObject m_PauseWindowCollider;

    public GameObject m_ProgressBar;

    public GameObject m_Star_Left;
    public GameObject m_Star_Middle;
    public GameObject m_Star_Right;
    public GameObject m_Star_Light;
    public GameObject m_NewHighScore;
    public GameObject m_HighScoreSprite;

    public GameObject m_NewHighScore_Survive;
    public GameObject m_HighScoreSprite_Survive;

    public GameObject m_BestRecord;
    public UILabel m_BestScoreLbl;
    public GameObject m_BestRecord_Survival;
    public UILabel m_BestScoreLbl_Survival;

    public GameObject m_BombItem;
    public GameObject m_DoubleHPbtn;
    public GameObject m_SlowDownBtn;
    public UILabel m_DobleHPItemNum;
    public UILabel m_SlowDownItemNum;

    public GameObject m_RedLineWithVolumeSwitch;

    public GameObject m_LastWaveObj;

    public GameObject m_GemObj;
    public GameObject m_Warning;
    /// <summary>
    /// Cached in Awake from m_GemObj; PlayGemAnim and RePlayGemAnim drive it through its "gem",
    /// "normal" and "free" bools.
    /// </summary>
    private Animator m_GemAnimator;
    public GameObject m_CandyObj;
    private Animator m_CandyAnimator;

    public UILabel m_BombItemNums;

    public UISprite m_BuffSprite;

    /// <summary>
    /// Equipped-item icon slots filled in order by RefreshItemEquipState; the used-item list must
    /// not be longer than this array.
    /// </summary>
    public UISprite[] m_ItemEquips;

    public UISlider m_UISlider;

    public UILabel m_ScoreLable;
    public UILabel m_ScoreLbl_Survive;
    public UILabel m_CurrentSurviveWave;
    public UILabel m_MaxCombo_Survive;
    public UILabel m_PlayingLevelLabel;
    public UILabel m_PlayingScoreLabel;

    public UILabel m_GemNums;
    public UILabel m_CandyNums;


    public UILabel m_AwardCandy_Origin;
    public UILabel m_AwardGem_Origin;
    public UILabel m_AwardCandy_Added;
    public UILabel m_AwardGem_Added;

    public UILabel m_AwardCandy_Origin_Survive;
    public UILabel m_AwardGem_Origin_Survive;
    public UILabel m_AwardCandy_Added_Survive;
    public UILabel m_AwardGem_Added_Survive;

    public GameObject m_UpgradeNotice_StoryMode;//升级提示
    public GameObject m_UpgradeNotice_SurviveMode;

    public UILabel m_CanUpgradeNumLbl_StoryMode;
    public UILabel m_CanUpgradeNumLbl_Survive;

    public UILabel m_LightNum;

    public GameObject m_ShopRedNotice;
    public GameObject m_UpgradeRedNotice;
    public UILabel m_NowLvLbl;

    /// <summary>
    /// Tip objects indexed by tip number minus one, so tip 1 is element 0; ShowTips and
    /// OnClick_CloseTip both rely on this.
    /// </summary>
    public GameObject[] m_Tips;
    private string pre_X = "x";
    /// <summary>
    /// Level-reward and milestone windows: 0 for one reward kind, 1 for two, 4 for three, 3 after
    /// the last story level and 2 for the survival-mode notice.
    /// </summary>
    public GameObject[] m_JumpWins;
    public Animator m_DoubleHPAnimator;
    public Animator m_SlowDownAnimator;
    public UISprite m_SingleSprite;
    public UISprite[] m_DoubleSprite;
    public UISprite[] m_TriSprite;
    public UILabel m_SingleLbl;
    public UILabel[] m_DoubleLbl;
    public UILabel[] m_TriLbl;
    /// <summary>
    /// Indexed by the position in a level's present list, so entry i of that list always shows the
    /// sprite at i; InitSpriteSize uses the same index for sizing.
    /// </summary>
    private string[] PRESENT_SPRITE_NAMES = new string[] 
    {"03_UI_ShopCoin_ImGem", "03_UI_ShopCoin_ImCandy" , "03_UI_Shop_Icon_Item1" , "03_UI_Shop_Icon_Item2" , "03_UI_Shop_Icon_Item3"};

    public GameObject m_GiftWin_Free;
    public GameObject m_GiftWin_Angel;
    public GameObject m_Congrats_GiftFree;
    public GameObject m_Congrats_GiftAngel;
    public GameObject m_BuyItemFailedWin;
    public GameObject m_ProcessingWindow;
    public GameObject m_CannotConnectToStoreWindow;

    //滑动金钱收益用的数值
    private float m_fCurrentScore;
    /// <summary>
    /// Target of the score roll-up; Update raises m_fCurrentScore toward it at m_fAddedSpeed per
    /// second.
    /// </summary>
    private float m_fTotalScore;
    private bool m_bIsAddingScore;
    /// <summary>
    /// Half the final score; the middle star appears once the rolling score passes it.
    /// </summary>
    private int m_nStar2Score;
    /// <summary>
    /// Armed by RefreshScore for a 2- or 3-star result and cleared once the middle star has been
    /// shown, so it fires at most once per roll-up.
    /// </summary>
    private bool m_bIsShowStarMiddle;
    private bool m_bIsShowStarRight;
    private bool m_bIsShowNewHighScore;
    /// <summary>
    /// Points per second, set so the roll-up lasts about 1.5 seconds whatever the final score.
    /// </summary>
    private float m_fAddedSpeed;

    /// <summary>
    /// While either flag is true, Update keeps moving the matching reward label toward its total.
    /// </summary>
    private bool m_bIsAddingCandy;
    private bool m_bIsAddingGem;

    private float m_fAddedCandySpeed;
    private float m_fAddedGemSpeed;

    private float m_fCurCandyNum;
    private float m_fCurGemNum;
    private float m_fTotalCandyNum;
    private float m_fTotalGemNum;

    /// <summary>
    /// Copied from GameRunningData when a roll-up starts, so the per-frame counters pick the story
    /// or survival labels without looking it up again.
    /// </summary>
    private bool m_bIsSurvivalMode;
    
    public GameObject m_ReminderPanel;
    public GameObject m_WinExit;

    /// <summary>
    /// True only after a cache request reports success; RequestChartBoostCache clears it, and
    /// OnClick_Next shows an interstitial only while it is set.
    /// </summary>
    public bool m_bCacheInterstitial;        //是否缓存全屏广告
    private void InitDynamicLblLocalization()
    {
        
    }

    private void InitLocal()
    {
        InitDynamicLblLocalization();
    }

    /// <summary>
    /// Starts the first interstitial pre-cache once the component is enabled and the scene has
    /// started.
    /// </summary>
    private void Start()
    {
        RequestChartBoostCache();
    }
    /// <summary>
    /// The order matters: handlers are registered before other objects can raise them in later
    /// frames, and the animators are cached because the gem and candy handlers use them at once.
    /// </summary>
    private void Awake()
    {
        RegisterEvent();
        InitLocal();
        InitDelegate();
        m_GemAnimator = m_GemObj.GetComponent<Animator>();
        m_CandyAnimator = m_CandyObj.GetComponent<Animator>();
    }

    /// <summary>
    /// Delegates set with = hold only the most recent controller's method, while event_InitUIData
    /// uses +=, so every registration adds another handler to it and none is ever removed here.
    /// </summary>
    private void RegisterEvent()
    {
        LevelManager.event_InitUIData += InitBuffState;
        LevelManager.event_InitUIData += InitBombItemNum;
        LevelManager.event_InitUIData += InitProgressBarShowState;
        LevelManager.delegate_ShowItem = InitItemBtnState;

        DropItemBase.delegate_Refresh = RefreshCurrencyLabel;

        EnemyManager.delegate_showLastWave = PlayLastWave;
        EnemyManager.delegate_showLevelInfo = MSG_InitLevelLabel;

        GemItem.playGemAnim = PlayGemAnim;
        CandyItem.playCandyAnim = PlayCandyAnim;
        PumpkinMan.delegate_GetCandy = GetCandy;

        LightningBase.delegate_RefreshLitData = Refresh_LitData;
        VolumeController.delegate_RefreshSwitchState = RefreshSwitchState;
        ItemUsedInfo.delegate_RefreshItemEquipState = RefreshItemEquipState;
        PumpkinMan.delegate_HidePlayingWin = HideOtherWindow;
    }

    #region 升级展示动画

    /// <summary>
    /// Both notices are first parked off-screen at x = -265 before any early return, so a notice
    /// from an earlier result never stays in view.
    /// </summary>
    private void ShowUpgradeNotice()
    {
        m_UpgradeNotice_StoryMode.transform.localPosition = new Vector3(-265f,-608f,0f);
        m_UpgradeNotice_SurviveMode.transform.localPosition = new Vector3(-265f,-200f,0);

        // With no count delegate registered the count stays 0 and the return below is skipped, so
        // the notice still slides in showing 0.
        int _canUpgradeNum = 0;
        if (delegate_canUpgrade != null)
        {
            _canUpgradeNum = delegate_canUpgrade();
            if(_canUpgradeNum <= 0)
            {
                return;
            }
        }
        
        // The two branches cover both values of the flag, so exactly one notice is moved, the one
        // for the current mode.
        if (!GameRunningData.m_pInstance.m_bIsSurvivalMode)
        {
            m_CanUpgradeNumLbl_StoryMode.text = _canUpgradeNum.ToString();
            StartCoroutine(MoveToShow(m_UpgradeNotice_StoryMode.transform));
        }else if (GameRunningData.m_pInstance.m_bIsSurvivalMode)
        {
            m_CanUpgradeNumLbl_Survive.text = _canUpgradeNum.ToString();
            StartCoroutine(MoveToShow(m_UpgradeNotice_SurviveMode.transform));
        }
    }

    /// <summary>
    /// Slides the notice right 3 units per step from -263 until its x is at least 0: -260, -257 and
    /// so on, stopping at 1 after 88 steps.
    /// </summary>
    IEnumerator MoveToShow(Transform kNotice)
    {
        int _pos_x = -263;
        while (kNotice.localPosition.x < 0)
        {
            _pos_x = _pos_x + 3;
            kNotice.localPosition = new Vector3(_pos_x, kNotice.localPosition.y,0f);
            // A frame only pauses when x is a multiple of 10, every tenth step (-260, -230, ...
            // -20), so nine 0.03 s waits make the slide take about 0.27 s.
            if(_pos_x % 10 == 0)
            {
                yield return new WaitForSeconds(0.03f);
            }
        }
    }

    #endregion

    //重新开始游戏
    public void OnClick_ReStartGame()
    {
        // Order for a restart: reset the level first, then close every result and pause window,
        // show the playing HUD and zero the bar and score label.
        m_Warning.SetActive(false);
        LevelManager.m_pInstance.ReStart();
        CloseGameWinWindow();
        CloseSurviveWindow();
        m_SurviveOverWindow.SetActive(false);
        
        Close_PauseWindow();
        ShowPlayingWindow();
        MSG_ResetDataUI();
    }

    void CloseSurviveWindow()
    {
        m_GameOverWindow.SetActive(false);
    }

    /// <summary>
    /// Resets the four "earned" labels to "+0" for both modes before a roll-up starts counting them
    /// up.
    /// </summary>
    void InitRewardCurrency()
    {
        var _plusSign = "+";
        m_AwardCandy_Added.text = _plusSign + "0";
        m_AwardGem_Added.text = _plusSign + "0";

        m_AwardCandy_Added_Survive.text = _plusSign + "0";
        m_AwardGem_Added_Survive.text = _plusSign + "0";
    }

    #region 游戏胜利打开界面
    /// <summary>
    /// Runs as a coroutine; a game that has already been lost never opens the win screen.
    /// </summary>
    public IEnumerator MSG_Open_GameWinWindow()
    {
        if (GameRunningData.m_pInstance.m_GameState == GAME_STATES.STATE_LOSE)
        {
            yield break;
        }
        
        // Star level, level reward and star record are all applied before the one-second wait, so
        // the results are stored even if the screen is left during the delay.
        int _StarLevel = Score.m_pInstance.GetStarLevel();

        LevelManager.m_pInstance.AddLevelReward(GameRunningData.m_pInstance.m_nCurrentSelectLevel, _StarLevel);

        RecordLevelStarRates(_StarLevel);

        //关闭播放界面
        m_GamePlayingWindow.SetActive(false);

        //等待1秒打开
        yield return new WaitForSeconds(1.0f);

        //显示升级通知
        ShowUpgradeNotice();

        InitRewardCurrency();

        // Stars, light and high-score markers are hidden first so the roll-up can turn them on
        // again one at a time.
        SetBackStar();
        HideOtherWindow();
        PersistSoundController.m_pInstance.StopAll();
        
        m_GameWinWindow.SetActive(true);

        // Passes the current level, which is also the level GetLevelPresent reads, so both work on
        // the same present entry.
        ShowJumpWin(GameRunningData.m_pInstance.m_nCurrentSelectLevel);  //新增关卡通关奖励
      
        // StartCoroutine runs RefreshScore at once up to its first yield, so the level grade is
        // updated before SaveProfileFile below writes the profile.
        StartCoroutine(RefreshScore());

        PlayStarLeftAniamtion();

        //计算完美通关的关卡数
        if (!GameRunningData.m_pInstance.m_IsTapped && !GameRunningData.m_pInstance.m_NoTap_PassedLevel.Contains(GameRunningData.m_pInstance.m_nCurrentSelectLevel))
        {
            GameRunningData.m_pInstance.m_NoTap_PassedLevel.Add(GameRunningData.m_pInstance.m_nCurrentSelectLevel);
            AchievementManager.GetInstance().CountAchData(ACHIEVEMENT_TYPE.KILL_ALL_ZOMBIE_WITHOUT_FINGER, 1);
        }

        ProfileManager.GetInstance().SaveProfileFile();
    }

    /// <summary>
    /// Sets "finished" on the high-score animator before hiding the window, so its animation is
    /// left in its end state when the window closes.
    /// </summary>
    void CloseGameWinWindow()
    {
        m_NewHighScore.GetComponent<Animator>().SetBool("finished", true);
        m_GameWinWindow.SetActive(false);
    }
    #endregion

    /// <summary>
    /// 得到游戏币
    /// </summary>
    void GetBackCurrency()
    {
        // Survival mode keeps what was collected; only story mode takes it back.
        if (GameRunningData.m_pInstance.m_bIsSurvivalMode)
        {
            return;
        }
        // Negative amounts subtract the candy and gems gathered in this level from the shop
        // totals, so a lost or abandoned story level gives no currency.
        MainSceneCurrencyShop.GetInstance().GetCandy(-LevelManager.m_pInstance.GetNewCandyNum());
        MainSceneCurrencyShop.GetInstance().GetGem(-LevelManager.m_pInstance.GetNewGemNum());
    }

    /// <summary>
    /// 游戏结束时
    /// </summary>
    public void MSG_Open_GameOverWindow()
    {
        //隐藏其他窗口
        HideOtherWindow();
        
        //回收货币
        GetBackCurrency();

        //取消小怪的碰撞
        SetEnemyBox(false);

        // Story mode shows the plain game-over window and may offer the angel gift; survival
        // records its reward and rolls up its score instead.
        if (!GameRunningData.m_pInstance.m_bIsSurvivalMode)
        {
            m_GameOverWindow.SetActive(true);
            RandomShowWin_GiftAngel();
        }else if (GameRunningData.m_pInstance.m_bIsSurvivalMode)
        {
            SetBackNewScoreState();
            // Shows one less than the shown spawn counter; for example a counter of 8 reads as
            // wave 7, and the same minus-one value is passed to AddSurviveReward.
            m_CurrentSurviveWave.text = "第 " + (EnemyManager.m_pInstance.m_nCurrentSpawnCounterShownInSurive - 1).ToString() + " 波";
            m_MaxCombo_Survive.text = Score.m_pInstance.GetMaxCombo().ToString();
            //记录生存模式的礼物
            LevelManager.m_pInstance.AddSurviveReward(EnemyManager.m_pInstance.m_nCurrentSpawnCounterShownInSurive - 1, Score.m_pInstance.GetMaxCombo());

            //显示积累的货币
            InitRewardCurrency();

            //打开窗口
            m_SurviveOverWindow.SetActive(true);

            //初始化数据
            StartCoroutine(RefreshSurviveModeScore());

            //显示升级通知
            ShowUpgradeNotice();
        }
    }

    /// <summary>
    /// Hides the survival high-score and best-record markers so only the branch chosen at the end
    /// of the roll-up turns one back on.
    /// </summary>
    void SetBackNewScoreState()
    {
        m_NewHighScore_Survive.SetActive(false);
        m_HighScoreSprite_Survive.SetActive(false);
        m_BestRecord_Survival.SetActive(false);
    }

    IEnumerator RefreshSurviveModeScore()
    {
        GameRunningData.m_pInstance.m_nGameScore = Score.m_pInstance.m_nCurrentScore;
        
        //准备滑动金钱
        PreInitAddingScore();
        PreInitAddingCurrency();

        // A tie with the best survival score also counts as new, and the best is updated before
        // the roll-up ends.
        if (GameRunningData.m_pInstance.m_nGameScore >= GameRunningData.m_pInstance.m_nSurviveMaxScore)
        {
            m_bIsShowNewHighScore = true;
            GameRunningData.m_pInstance.m_nSurviveMaxScore = GameRunningData.m_pInstance.m_nGameScore;
        }

        PersistSoundController.m_pInstance.PlaySoundByName("GetScoreCount_GameClear");

        yield return new WaitForSeconds(0f);
    }
    /// <summary>
    /// 最先调用
    /// </summary>
    void PreInitAddingScore()
    {
        //从0开始累积
        m_fTotalScore = Score.m_pInstance.m_nCurrentScore;
        //计算2星处积累值
        m_nStar2Score = (int)(m_fTotalScore * 0.5f);
        //计算滑动速度
        m_fAddedSpeed = m_fTotalScore / 1.5f;
        // With a score of 0 the speed is also 0, but 0 already meets the total, so counting ends
        // on the first frame.
        m_fCurrentScore = 0;

        m_bIsSurvivalMode = GameRunningData.m_pInstance.m_bIsSurvivalMode;
        

        m_bIsAddingScore = true;
    }

    /// <summary>
    /// Same 1.5 second pacing for candy and gems: for example 30 candies gives 20 per second.
    /// </summary>
    void PreInitAddingCurrency()
    {
        m_bIsSurvivalMode = GameRunningData.m_pInstance.m_bIsSurvivalMode;

        m_fTotalCandyNum = LevelManager.m_pInstance.GetNewCandyNum();
        m_fTotalGemNum = LevelManager.m_pInstance.GetNewGemNum();
        
        m_bIsAddingCandy = true;
        m_bIsAddingGem = true;
        
        m_fAddedCandySpeed = m_fTotalCandyNum / 1.5f;
        m_fAddedGemSpeed = m_fTotalGemNum / 1.5f;

        m_fCurCandyNum = 0;
        m_fCurGemNum = 0;
    }

    /// <summary>
    /// Runs synchronously up to its only yield, so all its flags and the level grade are set as
    /// soon as it is started.
    /// </summary>
    IEnumerator RefreshScore()
    {
        //最后设置当前的积累与历史最高
        GameRunningData.m_pInstance.m_nGameScore = Score.m_pInstance.m_nCurrentScore;
        ProfileManager.GetInstance().SaveLevelInfo(GameRunningData.m_pInstance.m_nCurrentSelectLevel);
        //准备滑动积累
        PreInitAddingScore();
        //准备滑动金钱
        PreInitAddingCurrency();
        //记录星级
        int _StarLevel = Score.m_pInstance.GetStarLevel();
        // A 1-star result arms neither star flag, so only the left star, shown directly by the
        // caller, appears.
        if (_StarLevel == 2)
        {
            m_bIsShowStarMiddle = true;
        }
        else if (_StarLevel == 3)
        {
            m_bIsShowStarMiddle = true;
            m_bIsShowStarRight = true;
        }

        //更新
        var _currentSelectLevel = GameRunningData.m_pInstance.m_nCurrentSelectLevel;
        // Level grades are indexed by level minus one; a score equal to the old best also counts
        // as a new high score.
        if (GameRunningData.m_pInstance.m_nGameScore >= GameRunningData.m_pInstance.m_LevelGrades[_currentSelectLevel - 1])
        {
            m_bIsShowNewHighScore = true;
            GameRunningData.m_pInstance.m_LevelGrades[_currentSelectLevel-1] = GameRunningData.m_pInstance.m_nGameScore;
        }

        //播放滑动的声音
        PersistSoundController.m_pInstance.PlaySoundByName("GetScoreCount_GameClear");

        yield return new WaitForSeconds(0f);
    }

    /// <summary>
    /// Only a rating strictly below the stored one is ignored, so an equal or higher rating is
    /// stored and the star achievement is reported with the new total.
    /// </summary>
    void RecordLevelStarRates(int kStarRate)
    {
        var _level = GameRunningData.m_pInstance.m_nCurrentSelectLevel;
        if (GameRunningData.m_pInstance.m_LevelRates[_level - 1] > kStarRate)
        {
            return;
        }
        GameRunningData.m_pInstance.m_LevelRates[_level - 1] = kStarRate;
        AchievementManager.GetInstance().CountAchData(ACHIEVEMENT_TYPE.STAR, GetCurTotalStar());
    }

    /// <summary>
    /// Sums every level's rating from the first LEVEL_COUNT entries; for example ratings 3, 2 and 1
    /// with all others 0 give 6.
    /// </summary>
    int GetCurTotalStar()
    {
        int _totalStar = 0;
        for (int i = 0; i < LevelStaticData.LEVEL_COUNT; i++)
        {
            _totalStar += GameRunningData.m_pInstance.m_LevelRates[i];
        }

        return _totalStar;
    }

    void PlayStarLeftAniamtion()
    {
        m_Star_Left.SetActive(true);
    }

    void PlayStarMiddleAnimation()
    {
        m_Star_Middle.SetActive(true);
    }

    void PlayStarRightAnimation()
    {
        m_Star_Right.SetActive(true);
        PlayLightAnimation();
    }

    /// <summary>
    /// The sound only plays in the win state; the light is turned on either way.
    /// </summary>
    void PlayLightAnimation()
    {
        if (LevelManager.m_pInstance.m_GameState == GAME_STATES.STATE_WIN)
        {
            SoundController.m_pInstance.PlaySoundByName("Star3_Light");
        }
        m_Star_Light.SetActive(true);
    }

    /// <summary>
    /// The two branches cover both modes; the animator speed is set to 1 before the trigger so
    /// "play" runs at normal speed.
    /// </summary>
    void PlayNewHighScoreAnimation()
    {
        if (!GameRunningData.m_pInstance.m_bIsSurvivalMode)
        {
            m_NewHighScore.SetActive(true);
            m_HighScoreSprite.SetActive(true);
            var _animator = m_NewHighScore.GetComponent<Animator>();
            _animator.speed = 1.0f;//新增设置 , 更改动画播放速度
            _animator.SetTrigger("play");
        }
        else if(GameRunningData.m_pInstance.m_bIsSurvivalMode)
        {
            m_NewHighScore_Survive.SetActive(true);
            m_HighScoreSprite_Survive.SetActive(true);
            var _animator = m_NewHighScore_Survive.GetComponent<Animator>();
            _animator.speed = 1.0f;//新增设置 , 更改动画播放速度
            _animator.SetTrigger("play");
        }
        
    }

    void SetBackStar()
    {
        m_Star_Light.SetActive(false);
        m_Star_Middle.SetActive(false);
        m_Star_Right.SetActive(false);
        m_Star_Light.SetActive(false);
        m_NewHighScore.SetActive(false);
        m_HighScoreSprite.SetActive(false);
        m_BestRecord.SetActive(false);
    }

    /// <summary>
    /// An interstitial needs all of the following: no gift bought, a 30% roll, a cached ad, a level
    /// above 10 and a Time.timeScale of exactly 0.
    /// </summary>
    public void OnClick_Next()
    {
		if (!GameRunningData.m_pInstance.m_bIsGiftBought && UnityEngine.Random.value < 0.3f && m_bCacheInterstitial && GameRunningData.m_pInstance.m_nCurrentSelectLevel > 10 && Time.timeScale == 0f)
		{
			Chartboost.showInterstitial(CBLocation.GameOver);
		}

        // After the last story level there is no next level, so Main is loaded with window 0 and
        // the rest of the method is skipped.
        if (GameRunningData.m_pInstance.m_nCurrentSelectLevel == LevelStaticData.LEVEL_COUNT)
        {
            GameRunningData.m_pInstance.m_nWhichWindow = 0;
            Application.LoadLevel("Main");
            return;
        }
        else
        {
            // The selected level is raised before InitScript, so the level manager and fence reset
            // for the new level.
            GameRunningData.m_pInstance.m_nCurrentSelectLevel++;
            LevelManager.m_pInstance.InitScript();
            FenceMgr.m_pInstance.ResetLogic();
            CloseGameWinWindow();
            m_GameOverWindow.SetActive(false);
            MSG_ResetDataUI();
            ShowPlayingWindow();
        }
    }

    /// <summary>
    /// 开始下一个Chartboost的全屏广告预缓存
    /// </summary>
    public void RequestChartBoostCache()
    {
        m_bCacheInterstitial = false;
        Chartboost.cacheInterstitial(CBLocation.Default);
    }

    /// <summary>
    /// 预缓存Chartboost全屏广告的结果
    /// </summary>
    /// <param name="_result">结果</param>
    public void ChartBoostCacheResult(bool _result)
    {
        m_bCacheInterstitial = _result;
        if (!_result)
        {
            RequestChartBoostCache();
        }
    }

    public void HideOtherWindow()
    {
        m_GamePlayingWindow.SetActive(false);
    }

    void ShowPlayingWindow()
    {
        m_GamePlayingWindow.SetActive(true);
    }
    /// <summary>
    /// 下一关的时候清除UI上的数据
    /// </summary>
    public void MSG_ResetDataUI()
    {
        m_UISlider.value = 1.0f;
        Debug.Log("重置进度条的值");
        m_PlayingScoreLabel.text = "分数 0";
    }

    /// <summary>
    /// Works on the live enemy list at the time of the call; enemies spawned later keep their own
    /// collider state.
    /// </summary>
    void SetEnemyBox(bool isEnable)
    {
        for (int i = 0; i < EnemyManager.m_pInstance.m_EnemyAlive.Count; i++)
        {
            EnemyManager.m_pInstance.m_EnemyAlive[i].GetComponent<BoxCollider>().enabled = isEnable;
        }
    }

    /// <summary>
    /// 点击暂停触发
    /// </summary>
    public void OnClick_Pause()
    {
        RefreshPauseWinUI();
        Open_PauseWindow();
        LevelManager.m_pInstance.ChangeState(GAME_STATES.STATE_PAUSE);
		SetEnemyBox(false);

		if (!GameRunningData.m_pInstance.m_bIsGiftBought && (GameRunningData.m_pInstance.m_nCurrentSelectLevel > 10))
		{	
			Chartboost.showInterstitial(CBLocation.Default);
		}
    }

    /// <summary>
    /// The collider object is turned on with the pause window; Close_PauseWindow turns both off and
    /// shows the HUD again.
    /// </summary>
    void Open_PauseWindow()
    {
        m_GamePauseWindow.SetActive(true);
        m_PauseWindowCollider.SetActive(true);
        m_GamePlayingWindow.SetActive(false);
    }

    /// <summary>
    /// Enemy colliders are turned back on here, matching the SetEnemyBox(false) done on pause.
    /// </summary>
    void Close_PauseWindow()
    {
        SetEnemyBox(true);
        m_GamePauseWindow.SetActive(false);
        m_PauseWindowCollider.SetActive(false);
        m_GamePlayingWindow.SetActive(true);
    }

    #region 炸弹道具
    /// <summary>
    /// A count of zero or less does nothing; otherwise the bomb object gets the message and the
    /// label is read again.
    /// </summary>
    public void OnClick_BombItem()
    {
        Debug.Log("点击了炸弹，炸弹的个数是 : " + GameRunningData.m_pInstance.m_ItemNums[(int)ITEM_TYPE.ITEM_BOMB]);
        if (GameRunningData.m_pInstance.m_ItemNums[((int)ITEM_TYPE.ITEM_BOMB)] <= 0)
        {
            return;
        }
        // SendMessage calls the handler at once, so any change it makes to the bomb count is
        // already there when InitBombItemNum reads it.
        m_BombItem.SendMessage("BombAttack");

        InitBombItemNum();
    }

    #endregion

    #region 当前关卡数 : 0 / 5
    /// <summary>
    /// 显示当前关卡信息
    /// </summary>

    public void MSG_InitLevelLabel(int kLevelId)
    {

        int _level = kLevelId;
        // Both branches pass the number to ReplaceLblStr and then set the label text directly, so
        // the text set here is what the label ends with.
        if (GameRunningData.m_pInstance.m_bIsSurvivalMode)
        {
            LabelTool.ReplaceLblStr(m_PlayingLevelLabel, new string[1]{_level.ToString()});
            m_PlayingLevelLabel.text = "第 " +_level + "波";
        }
        else
        {
            LabelTool.ReplaceLblStr(m_PlayingLevelLabel, new string[1]{_level.ToString()});
            m_PlayingLevelLabel.text = "第 " + _level + "关";
        }
    }

    /// <summary>
    /// 刷新代币显示
    /// </summary>
    private void RefreshCurrencyLabel()
    {
        m_CandyNums.text = "X " + GameRunningData.m_pInstance.m_nCandyNums;
        m_GemNums.text = "X " + GameRunningData.m_pInstance.m_nGemNums;
    }

    #endregion

    #region 初始化状态
    //初始化Buff图片状态
    private void InitBuffState()
    {
        switch (GameRunningData.m_pInstance.m_CurrentBuffType)
        {
            case BUFF_TYPE.BUFF_PRISONER:
                m_BuffSprite.spriteName = "03_UI_Upgrade_Icon_Skill_C1";
                break;
            case BUFF_TYPE.BUFF_CANDY:
                m_BuffSprite.spriteName = "03_UI_Upgrade_Icon_Skill_C2";
                break;
            case BUFF_TYPE.BUFF_GEM:
                m_BuffSprite.spriteName = "03_UI_Upgrade_Icon_Skill_C3";
                break;
            case BUFF_TYPE.BUFF_NONE:
                m_BuffSprite.spriteName = "";
                break;
            default:
                break;
        }
    }

    void RefreshItemEquipState()
    {
        // All slots are cleared first so a shorter list does not leave icons from an earlier state
        // in the trailing slots.
        for (int i = 0; i < m_ItemEquips.Length; i++)
        {
            m_ItemEquips[i].spriteName = string.Empty;
        }
        
        for (int i = 0; i < ItemUsedInfo.GetInstance().GetListCount(); i++)
        {
            m_ItemEquips[i].spriteName = GetItemSpriteName(ItemUsedInfo.GetInstance().GetListValue(i));
        }
    }
    /// <summary>
    /// Only the alchemy and slow items have icons here; any other type gives an empty sprite name,
    /// which shows nothing.
    /// </summary>
    string GetItemSpriteName(ITEM_TYPE kItemType)
    {
        string _spriteName = string.Empty;
        if (kItemType == ITEM_TYPE.ITEM_ALCHEMY)
        {
            _spriteName = "03_UI_Shop_Icon_Item3";
        }else if(kItemType == ITEM_TYPE.ITEM_SLOW)
        {
            _spriteName = "03_UI_Shop_Icon_Item2";
        }
        return _spriteName;
    }

    void InitBombItemNum()
    {
        m_BombItemNums.text = GameRunningData.m_pInstance.m_ItemNums[((int)ITEM_TYPE.ITEM_BOMB)].ToString();
    }
    #endregion

    public void PlayLastWave()
    {
        m_LastWaveObj.SetActive(true);
    }

    /// <summary>
    /// When "gem" is already set, it is switched off and back on 0.1 s later through RePlayGemAnim,
    /// so a new pickup restarts the animation instead of being ignored.
    /// </summary>
    public void PlayGemAnim()
    {
        if (m_GemAnimator.GetBool("gem"))
        {
            m_GemAnimator.SetBool("gem", false);
            m_GemAnimator.SetBool("normal", true);
            Invoke("RePlayGemAnim", (0.1f));
        }
        else
        {
            m_GemAnimator.SetBool("free", false);
            m_GemAnimator.SetBool("normal", false);
            m_GemAnimator.SetBool("gem", true);
        }
        
    }

    void RePlayGemAnim()
    {
        m_GemAnimator.SetBool("normal", false);
        m_GemAnimator.SetBool("gem", true);
    }

    /// <summary>
    /// Same restart scheme as PlayGemAnim, with the "candy" bool and RePlayCandyAnim.
    /// </summary>
    public void PlayCandyAnim()
    {
        if (m_CandyAnimator.GetBool("candy"))
        {
            m_CandyAnimator.SetBool("candy", false);
            m_CandyAnimator.SetBool("normal", true);
            Invoke("RePlayCandyAnim", (0.1f));
        }
        else
        {
            m_CandyAnimator.SetBool("free", false);
            m_CandyAnimator.SetBool("normal", false);
            m_CandyAnimator.SetBool("candy", true);
        }
        
    }
    
    void RePlayCandyAnim()
    {
        Debug.Log("重新播放糖果变大动画");
        m_CandyAnimator.SetBool("normal", false);
        m_CandyAnimator.SetBool("candy", true);
    }
    #region 进度条状态初始化
    // 进度条状态初始化
    private void InitProgressBarShowState()
    {
        if (m_ProgressBar == null)
        {
            return;
        }
        if (GameRunningData.m_pInstance.m_bIsSurvivalMode)
        {
            m_ProgressBar.SetActive(false);
        }
        else
        {
            m_ProgressBar.SetActive(true);
        }
    }
    #endregion

    #region 减速道具
    /// <summary>
    /// BroadcastMessage reaches the button and all its children; the item counts are read again
    /// afterwards to refresh both labels.
    /// </summary>
    public void OnClick_SlowDown()
    {
        m_SlowDownBtn.BroadcastMessage("MSG_SlownDown");
        ShowSlowAndDoubleLabelNum();
    }
    #endregion

    #region 双倍血量道具
    public void OnClick_DoubleHP()
    {
        m_DoubleHPbtn.BroadcastMessage("MSG_DoubleHP");
        ShowSlowAndDoubleLabelNum();
    }
    void OnAnim_CloseDoubleHPBtn()
    {
    }

    /// <summary>
    /// A count of 0 shows an empty label instead of "0".
    /// </summary>
    void ShowSlowAndDoubleLabelNum()
    {
        var _doubleHPNum = ItemStore.GetInstance().GetLeftItemNum(ITEM_TYPE.ITEM_ALCHEMY);
        var _slowDownNum = ItemStore.GetInstance().GetLeftItemNum(ITEM_TYPE.ITEM_SLOW);
        

        if (_slowDownNum == 0)
        {
            m_SlowDownItemNum.text = string.Empty;
        }
        else
        {
            m_SlowDownItemNum.text = _slowDownNum.ToString();
        }

        if (_doubleHPNum == 0)
        {
            m_DobleHPItemNum.text = string.Empty;
        }
        else
        {
            m_DobleHPItemNum.text = _doubleHPNum.ToString();
        }
    }

    /// <summary>
    /// Lays out the two item buttons by what is left: both at x = -0.78 and 0.78, one alone centred
    /// at x = 0, all at y = -1, and neither leaves them untouched.
    /// </summary>
    public void Invoke_InitItemAnim()
    {
        var _doubleHpItemNum = ItemStore.GetInstance().GetLeftItemNum(ITEM_TYPE.ITEM_ALCHEMY);
        var _SlowDownItemNum = ItemStore.GetInstance().GetLeftItemNum(ITEM_TYPE.ITEM_SLOW);

        ShowSlowAndDoubleLabelNum();

        var _pos_y = -1.0f;
        Debug.Log("双倍血量道具的数量是: " + _doubleHpItemNum + "减速道具的数量是 : " + _SlowDownItemNum);
        if (_doubleHpItemNum > 0 && _SlowDownItemNum > 0)
        {
            m_SlowDownBtn.transform.position = new Vector3(-0.78f,_pos_y,0f);
            m_DoubleHPbtn.transform.position = new Vector3(0.78f, _pos_y, 0f);
            // Each animator is reset to "shining" with "clicked" and "none" cleared; a null
            // animator is skipped, and the button is still moved.
            if (m_DoubleHPAnimator != null)
            {
                m_DoubleHPAnimator.SetBool("clicked", false);
                m_DoubleHPAnimator.SetBool("none", false);
                m_DoubleHPAnimator.SetBool("shining", true);
                Debug.Log("设置动画变量");
            }
            if (m_SlowDownAnimator != null)
            {
                m_SlowDownAnimator.SetBool("clicked", false);
                m_SlowDownAnimator.SetBool("none", false);
                m_SlowDownAnimator.SetBool("shining", true);
            }
            
        }else if (_doubleHpItemNum > 0 || _SlowDownItemNum > 0)
        {
            // In this branch at least one count is positive, so the else means only slow-down
            // items are left.
            if (_doubleHpItemNum > 0 && _SlowDownItemNum == 0)
            {
                m_DoubleHPbtn.transform.position = new Vector3(0f, _pos_y, 0f);
                if (m_DoubleHPAnimator != null)
                {
                    m_DoubleHPAnimator.SetBool("clicked", false);
                    m_DoubleHPAnimator.SetBool("none", false);
                    m_DoubleHPAnimator.SetBool("shining", true);
                }
            }
            else
            {
                m_SlowDownBtn.transform.position = new Vector3(0f, _pos_y, 0f);
                if (m_SlowDownAnimator != null)
                {
                    m_SlowDownAnimator.SetBool("clicked", false);
                    m_SlowDownAnimator.SetBool("none", false);
                    m_SlowDownAnimator.SetBool("shining", true);
                }
            }
        }else if (_doubleHpItemNum <= 0 && _SlowDownItemNum <= 0)
        {
            return;
        }
    }

    /// <summary>
    /// Survival mode and levels 1 to 3 keep the default layout; otherwise the layout runs 0.1 s
    /// later through Invoke, after other setup in this frame.
    /// </summary>
    public void InitItemBtnState()
    {
        if (GameRunningData.m_pInstance.m_bIsSurvivalMode)
        {
            return;
        }
        var _levelNum = GameRunningData.m_pInstance.m_nCurrentSelectLevel;
        if (_levelNum == 1 || _levelNum == 2 || _levelNum == 3)
        {
            return;
        }
        Invoke("Invoke_InitItemAnim", 0.1f);
    }


    /// <summary>
    /// The shop applies the candy first, then the label is read from GameRunningData, so it shows
    /// the updated total.
    /// </summary>
    public void GetCandy(int kCandyNum)
    {
        
        MainSceneCurrencyShop.GetInstance().GetCandy(kCandyNum);
        m_CandyNums.text = "X " + GameRunningData.m_pInstance.m_nCandyNums;
    }
    #endregion
    #region 闪电
    /// <summary>
    /// A value of 0 or less clears the label; format 1 prints the value as is, any other format
    /// prints two decimals, so 1.5 shows as "1.50".
    /// </summary>
    public void Refresh_LitData(int kFormat, float kLitData)
    {
        if (kLitData <= 0)
        {
            m_LightNum.text = string.Empty;
            return;
        }
        if(kFormat == 1)
        {
            m_LightNum.text = kLitData.ToString();
        }
        else
        {
            m_LightNum.text = kLitData.ToString("f2");
        }
    }

    #endregion




    /// <summary>
    /// 切其他程序可以自动弹出暂停窗口
    /// </summary>
    private bool m_bIsPause;
    /// <summary>
    /// Together with m_bIsPause, makes only the first pause callback of a background trip open the
    /// pause window.
    /// </summary>
    private bool m_bIsFocus;
    /// <summary>
    /// A pause callback opens the pause window only when not already marked paused; a second pause
    /// while marked sets m_bIsFocus so the next focus callback re-arms.
    /// </summary>
    void OnApplicationPause()
    {
        Debug.Log("OnApplicationPause " + m_bIsPause + " " + m_bIsFocus);
        if (!m_bIsPause)
        {
            __OnShowPauseWindow();
        }
        else
        {
            m_bIsFocus = true;
        }
        m_bIsPause = true;

    }
    /// <summary>
    /// A focus callback with m_bIsFocus set clears both flags, so the next pause callback can open
    /// the window again; otherwise, while marked paused, it sets m_bIsFocus for the next one.
    /// </summary>
    void OnApplicationFocus()
    {
        Debug.Log("OnApplicationFocus " + m_bIsPause + " " + m_bIsFocus);
        if (m_bIsFocus)
        {
            m_bIsPause = false;
            m_bIsFocus = false;
        }
        if (m_bIsPause)
        {
            m_bIsFocus = true;
        }
    }

    /// <summary>
    /// The window opens only during play and only when forced pausing is allowed, so switching away
    /// on a result screen opens nothing.
    /// </summary>
    void __OnShowPauseWindow()
    {
        if (LevelManager.m_pInstance.m_GameState == GAME_STATES.STATE_PLAYING && GameRunningData.m_pInstance.m_bCanForcePause)
        {   
            RefreshPauseWinUI();
            OnClick_Pause();
        }
    }

    #region 暂停窗口

    //暂停菜单的继续游戏
    public void OnClick_Continue_Pause()
    {
        Close_PauseWindow();
        LevelManager.m_pInstance.ChangeState(GAME_STATES.STATE_PLAYING);
    }

    //暂停菜单选择关卡
    public void OnClick_SelectLevel_Pause()
    {
        // Acts only in the "Game" scene; the value stored in m_nWhichWindow (1 here) is read after
        // Main loads.
        if (Application.loadedLevelName.Equals("Game"))
        {
            GameRunningData.m_pInstance.m_nWhichWindow = 1;
            // Quitting a paused story level takes back the currency collected in it, the same as a
            // loss.
            if(LevelManager.m_pInstance.m_GameState == GAME_STATES.STATE_PAUSE)
            {
                GetBackCurrency();
            }

            // Time.timeScale carries over to the next scene, so it is set back to 1 before Main
            // loads.
            TimeScaleToos.SetTimeScale(1.0f);
            Application.LoadLevel("Main");
        }
    }

    public void OnClick_GoToShopWindow()
    {
        if (Application.loadedLevelName.Equals("Game"))
        {
            // Window 2 is stored for the Main scene; the same flow as select-level but without
            // reclaiming currency.
            GameRunningData.m_pInstance.m_nWhichWindow = 2;
            TimeScaleToos.SetTimeScale(1.0f);
            Application.LoadLevel("Main");
        }
    }

    public void OnClick_GoToUpgradeWindow()
    {
        if (Application.loadedLevelName.Equals("Game"))
        {
            // Window 3 is stored for the Main scene, again with no currency reclaim.
            GameRunningData.m_pInstance.m_nWhichWindow = 3;
            TimeScaleToos.SetTimeScale(1.0f);
            Application.LoadLevel("Main");
        }
    }

    public void RefreshSwitchState()
    {
        if(m_RedLineWithVolumeSwitch == null)
        {
            return;
        }
        // The red line is shown when the volume cannot be changed and hidden when it can.
        if (GameRunningData.m_pInstance.m_bCanChangeVolume)
        {
            m_RedLineWithVolumeSwitch.SetActive(false);
        }
        else
        {
            m_RedLineWithVolumeSwitch.SetActive(true);
        }
    }

    void Refresh_PauseLvDataLbl()
    {
        if (!GameRunningData.m_pInstance.m_bIsSurvivalMode)
        {
            m_NowLvLbl.text = "第" + GameRunningData.m_pInstance.m_nCurrentSelectLevel.ToString() + "关";
        }
        else
        {
            // Pause shows the spawn counter as is, while the survival game-over screen shows it
            // minus one.
            m_NowLvLbl.text = "第" + EnemyManager.m_pInstance.m_nCurrentSpawnCounterShownInSurive.ToString() + "波";
        }
    }
    //刷新商店的小红点
    void Refresh_ShopRedNotice()
    {
        if (delegate_GetShopRedNoticCount!= null)
        {
            if (delegate_GetShopRedNoticCount() > 0)
            {
                m_ShopRedNotice.SetActive(true);
            }
            else
            {
                m_ShopRedNotice.SetActive(false);
            }
        }
    }
    //刷新升级界面的小红点
    void Refresh_UpgradeRedNotice()
    {
        if (delegate_canUpgrade != null)
        {
            if (delegate_canUpgrade() > 0)
            {
                Debug.Log("可升级的技能的数量是" + delegate_canUpgrade());
                Debug.Log("当前的糖果是" + GameRunningData.m_pInstance.m_nCandyNums);
                m_UpgradeRedNotice.SetActive(true);
            }
            else
            {
                m_UpgradeRedNotice.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Brings the sound switch, level label and both red dots up to date each time the pause window
    /// opens.
    /// </summary>
    void RefreshPauseWinUI()
    {
        RefreshSwitchState();
        Refresh_PauseLvDataLbl();
        Refresh_ShopRedNotice();
        Refresh_UpgradeRedNotice();
    }

    #endregion

    public void InitDelegate()
    {
        delegate_ShowTip = ShowTips;
    }
    #region 教学提示

    /// <summary>
    /// 显示教学提示语
    /// </summary>
    /// <param name="kNum">提示语</param>
    public void ShowTips(int kNum)
    {
        Debug.Log(kNum);
        if (m_Tips[kNum - 1] == null)
        {

            Debug.LogError("提示为空");
        }
        
        m_Tips[kNum - 1].SetActive(true);
      
    }

    //1 : ThreeStarTip 二星提示
    //2 : LitTip       闪电提示
    //3 : BombUseTip   炸弹提示
    //4 : BuffEnemyTip 特殊道具提示
    //5 : BuffEnemyTip
    //6 : BuffEnemyTip
    //7 : LevelEnemyTips 新敌人提示
    //8 : LevelEnemyTips
    //9 : LevelEnemyTips
    //10: LevelEnemyTips
    //11: LevelEnemyTips
    //12: LevelEnemyTips
    //13: LevelEnemyTips
    //14: LevelEnemyTips
    //15: LevelEnemyTips
    //16: LoseTimesTip 失败后弹出提示
    //17: LoseTimesTip 
    //18: LoseTimesTip
    //19: LoseTimesTip
    //20: SlowAndDoubleTip 双倍道具和减速道具
    /// <summary>
    /// 关闭提示语
    /// </summary>
    /// <param name="kNum">提示语的要闭的参数</param>
    public void OnClick_CloseTip(int kNum)
    {
        switch (kNum)
        {
            case 1:
                m_Tips[0].SetActive(false);
                ThreeStarTip.GetInstance().HandleNextMessage();
                break;
            case 2:
                m_Tips[1].SetActive(false);
                LitTip.GetInstance().HandleNextMessage();
                break;
            case 3:
                m_Tips[2].SetActive(false);
                BombUseTip.GetInstance().HandleNextMessage();
                break;
            case 4:
                m_Tips[3].SetActive(false);
                BuffEnemyTip.GetInstance().HandleNextMessage();
                break;
            case 5:
                m_Tips[4].SetActive(false);
                BuffEnemyTip.GetInstance().HandleNextMessage();
                break;
            case 6:
                m_Tips[5].SetActive(false);
                BuffEnemyTip.GetInstance().HandleNextMessage();
                break;
            case 7:
                m_Tips[6].SetActive(false);
                LevelEnemyTips.GetInstance().HandleNextMessage();
                break;
            case 8:
                m_Tips[7].SetActive(false);
                LevelEnemyTips.GetInstance().HandleNextMessage();
                break;
            case 9:
                m_Tips[8].SetActive(false);
                LevelEnemyTips.GetInstance().HandleNextMessage();
                break;
            case 10:
                m_Tips[9].SetActive(false);
                LevelEnemyTips.GetInstance().HandleNextMessage();
                break;
            case 11:
                m_Tips[10].SetActive(false);
                LevelEnemyTips.GetInstance().HandleNextMessage();
                break;
            case 12:
                m_Tips[11].SetActive(false);
                LevelEnemyTips.GetInstance().HandleNextMessage();
                break;
            case 13:
                m_Tips[12].SetActive(false);
                LevelEnemyTips.GetInstance().HandleNextMessage();
                break;
            case 14:
                m_Tips[13].SetActive(false);
                LevelEnemyTips.GetInstance().HandleNextMessage();
                break;
            case 15:
                m_Tips[14].SetActive(false);
                LevelEnemyTips.GetInstance().HandleNextMessage();
                break;
            case 16:
                m_Tips[15].SetActive(false);
                LoseTimesTip.GetInstance().HandleNextMessage();
                break;
            case 17:
                m_Tips[16].SetActive(false);
                LoseTimesTip.GetInstance().HandleNextMessage();
                break;
            case 18:
                m_Tips[17].SetActive(false);
                LoseTimesTip.GetInstance().HandleNextMessage();
                break;
            case 19:
                m_Tips[18].SetActive(false);
                LoseTimesTip.GetInstance().HandleNextMessage();
                break;
            case 20:
                m_Tips[19].SetActive(false);
                SlowAndDoubleHpTip.GetInstance().HandleNextMessage();
                break;
        }
    }
    #endregion

    #region 成功购买道具回调

    /// <summary>
    /// The processing window is opened when billing starts and closed when it finishes, whether or
    /// not the purchase succeeded.
    /// </summary>
    public void CallBack_BillingStart(PayItem payItem)
    {
        Debug.Log("CallBack_BillingStart :");
        m_ProcessingWindow.SetActive(true);

    }
    public void CallBack_BillingFinished(PayItem payItem, bool success)
    {
        Debug.Log("CallBack_BillingFinished :, result:" + success);
        m_ProcessingWindow.SetActive(false);
    }

    public void CallBack_CannotConnectStore(PayItem kPayItem)
    {
        Debug.Log("CallBack_CannotConnectStore");
        m_CannotConnectToStoreWindow.SetActive(true);
    }
    #endregion

    #region 祝贺界面
    void ShowCongrats_GiftFree()
    {
        m_Congrats_GiftFree.SetActive(true);
    }

    void ShowCongrats_GiftAngel()
    {
        m_Congrats_GiftAngel.SetActive(true);
    }

    public void OnClick_CloseCongratsWin()
    {
        m_Congrats_GiftFree.SetActive(false);
        m_Congrats_GiftAngel.SetActive(false);

    }
    #endregion

    #region 随机展示奖励
    /// <summary>
    /// Random.value lies in [0, 1], so the angel gift window opens on about 65% of story-mode
    /// losses.
    /// </summary>
    void RandomShowWin_GiftAngel()
    {
        if (UnityEngine.Random.value <= 0.65f && true)
        {
            Debug.Log("显示天使礼包");
            ShowGiftWin_Angel();
        }
    }
    #endregion


    #region 显示天使礼包窗口
    void ShowGiftWin_Angel()
    {
        m_GiftWin_Angel.SetActive(true);
    }

    public void OnClick_CloseAngelWin()
    {
        m_GiftWin_Angel.SetActive(false);
    }

    #region 天使礼包处理
    /// <summary>
    /// The offer window is closed before the purchase starts; success and failure come back through
    /// the two callbacks below.
    /// </summary>
    public void OnClick_GetAngelGift()
    {
        OnClick_CloseAngelWin();
        PGIAPManager.sharedInstance.BuyItemTrigger((int)GIFT_TYPE.GIFT_ANGEL, CallBack_GetAngelGiftSucceed, CallBack_BuyItemFailed);
    }

    /// <summary>
    /// Common.GIFT_ANGEL is read by position: 0 candy, 1 gems, 2 bombs, 3 slow-down items, 4
    /// alchemy items.
    /// </summary>
    private void CallBack_GetAngelGiftSucceed(PayItem kPayItem)
    {
        MainSceneCurrencyShop.GetInstance().GetCandy(Common.GIFT_ANGEL[0]);
        MainSceneCurrencyShop.GetInstance().GetGem(Common.GIFT_ANGEL[1]);

        ItemStore.GetInstance().AddItemNum(ITEM_TYPE.ITEM_BOMB, Common.GIFT_ANGEL[2]);
        ItemStore.GetInstance().AddItemNum(ITEM_TYPE.ITEM_SLOW, Common.GIFT_ANGEL[3]);
        ItemStore.GetInstance().AddItemNum(ITEM_TYPE.ITEM_ALCHEMY, Common.GIFT_ANGEL[4]);
        OnClick_CloseAngelWin();
        ShowCongrats_GiftAngel();
        SoundController.m_pInstance.PlaySoundByName("Window_Prize_Money");
    }
    #endregion

    /// <summary>
    /// Failure closes the offer and opens the failed-purchase window, which
    /// OnClick_CloseReminderWin closes.
    /// </summary>
    private void CallBack_BuyItemFailed(PayItem kPayItem)
    {
        OnClick_CloseAngelWin();
        m_BuyItemFailedWin.SetActive(true);
    }

    public void OnClick_CloseReminderWin()
    {
        m_BuyItemFailedWin.SetActive(false);
        m_CannotConnectToStoreWindow.SetActive(false);
    }
    #endregion

    #region 显示免费礼包窗口
    void ShowFreeGift_AtSuccessWin()
    {
        m_GiftWin_Free.SetActive(true);
    }

    /// <summary>
    /// Common.GIFT_FREE gives candy at 0 and gems at 1; only levels 1, 3 and 5 have a claimed flag,
    /// and any other level only logs an error.
    /// </summary>
    public void OnClick_GetFreeGift()
    {
        MainSceneCurrencyShop.GetInstance().GetCandy(Common.GIFT_FREE[0]);
        MainSceneCurrencyShop.GetInstance().GetGem(Common.GIFT_FREE[1]);

        switch (GameRunningData.m_pInstance.m_nCurrentSelectLevel)
        {
            case 1 :
                GameRunningData.m_pInstance.m_bIsFreeGiftGotAtLevel_01 = true;
                break;
            case 3:
                GameRunningData.m_pInstance.m_bIsFreeGiftGotAtLevel_03 = true;
                break;
            case 5:
                GameRunningData.m_pInstance.m_bIsFreeGiftGotAtLevel_05 = true;
                break;
            default :
                Debug.LogError("该关卡没有免费礼包可以领取,设置错误");
                break;
        }
        OnClick_CloseFreeGiftWin();
        // The gift profile is saved right after the flag is set, so a claimed free gift stays
        // claimed in later sessions.
        ProfileManager.GetInstance().SaveGiftProfile();
        ShowCongrats_GiftFree();
    }

    public void OnClick_CloseFreeGiftWin()
    {
        m_GiftWin_Free.SetActive(false);
    }
    #endregion

    #region 关卡奖励
    /// <summary>
    /// Only a win shows rewards; a level whose present type is NOT_NULL gets no free-gift window
    /// here.
    /// </summary>
    public void ShowJumpWin(int kLevelId)
    {
        if(LevelManager.m_pInstance.m_GameState != GAME_STATES.STATE_WIN)
        {
            return;
        }
        if (!IsShowPresent(kLevelId) && IsShowFreeGift())
        {
            ShowFreeGift_AtSuccessWin();
        }
        ShowJumpWinWithType(kLevelId);
    }

    /// <summary>
    /// True only on level 1, 3 or 5 while that level's free gift is still unclaimed.
    /// </summary>
    bool IsShowFreeGift()
    {
        if (GameRunningData.m_pInstance.m_nCurrentSelectLevel == 1
            && !GameRunningData.m_pInstance.m_bIsFreeGiftGotAtLevel_01)
        {
            return true;
        }
        if (GameRunningData.m_pInstance.m_nCurrentSelectLevel == 3
            && !GameRunningData.m_pInstance.m_bIsFreeGiftGotAtLevel_03)
        {
            return true;
        }
        if (GameRunningData.m_pInstance.m_nCurrentSelectLevel == 5
    && !GameRunningData.m_pInstance.m_bIsFreeGiftGotAtLevel_05)
        {
            return true;
        }
        return false;

    }

    bool IsShowPresent(int kLevelId)
    {
        if (GameRunningData.m_pInstance.PRESENT_INFOS[kLevelId-1].m_PType == PRESENT_TYPE.NOT_NULL)
        {
            return true;
        }
        return false;
    }

    //1. 显示关卡奖励(根据0，1，2，有无三种情况显示不同的窗口)
    void ShowJumpWinWithType(int kLevelId)
    {
        var _type = GameRunningData.m_pInstance.PRESENT_INFOS[kLevelId - 1].m_PType;
        var _IsPresentGiven = GameRunningData.m_pInstance.m_bIsPresentGiven[kLevelId - 1];
        // A level with no present, or one already given, gets no window and no reward.
        if (_type == PRESENT_TYPE.NONE || _IsPresentGiven)
        {
            return;
        }
        //1. 初始化礼物图片
        InitPresentSpriteInfo(kLevelId);
       
        //2. 获得关卡奖励
        GetLevelPresent();
        
        //3. 播放音效
        SoundController.m_pInstance.PlaySoundByName("Window_Prize_Money");

        //4. 设置关卡奖励已经领取
        GameRunningData.m_pInstance.m_bIsPresentGiven[kLevelId - 1] = true;
        // The given flag is set in memory and saved under a key that ends in the level number, so
        // the present is handed out once.
        ProfileManager.GetInstance().SetBoolProfile(ProfileManager.m_sSaveFile + "IsPresentGiven" + kLevelId, true);
    }

    //获得关卡奖励
    void GetLevelPresent()
    {
        // ShowJumpWinWithType checks the same flag first, so this guard matters only if it is
        // called on its own.
        if (GameRunningData.m_pInstance.m_bIsPresentGiven[GameRunningData.m_pInstance.m_nCurrentSelectLevel - 1])
        {
            return;
        }

        GameRunningData.m_pInstance.PRESENT_INFOS[GameRunningData.m_pInstance.m_nCurrentSelectLevel - 1].GetPresent();
        GameRunningData.m_pInstance.m_bIsPresentGiven[GameRunningData.m_pInstance.m_nCurrentSelectLevel - 1] = true;
        ProfileManager.GetInstance().SetBoolProfile(ProfileManager.m_sSaveFile + "IsPresentGiven" + GameRunningData.m_pInstance.m_nCurrentSelectLevel, true);
        
    }

    //获得礼物种类个数
    int GetPresentTypeNum(int kLevelId)
    {
        int count = 0;
        var _presentInfo = GameRunningData.m_pInstance.PRESENT_INFOS[kLevelId - 1];
        if (_presentInfo.m_BombItem > 0)
        {
            count++;
        }
        if (_presentInfo.m_CandyNum > 0)
        {
            count++;
        }
        if (_presentInfo.m_DoubleHPItem > 0)
        {
            count++;
        }
        if (_presentInfo.m_GemNum > 0)
        {
            count++;
        }
        if (_presentInfo.m_SlowDownItem > 0)
        {
            count++;
        }
        return count;
    }

    /// <summary>
    /// 初始化关卡奖励窗口中的奖励图片
    /// </summary>
    void InitPresentSpriteInfo(int kLevelId)
    {
        // The count must match the number of positive entries in the present list, or the slot
        // arrays can overflow or be left partly filled.
        int _Count = GetPresentTypeNum(kLevelId);
        var _PresentList = GameRunningData.m_pInstance.PRESENT_INFOS[kLevelId-1].GetPresentList();
        switch (_Count)
        {
            case 1:
                // Walks all five entries; with one kind only one entry is positive, so the single
                // slot is written once.
                for (int i = 0; i < 5; i++)
                {
                    if (_PresentList[i] > 0)
                    {
                        m_SingleSprite.spriteName = PRESENT_SPRITE_NAMES[i];
                        InitSpriteSize(m_SingleSprite, i);
                        m_SingleLbl.text = pre_X + _PresentList[i];
                    }
                }
                m_JumpWins[0].SetActive(true);
                break;
            case 2:
                // Positive entries fill the slots in list order: for example a list 0, 50, 0, 2, 0
                // puts sprite 1 with "x50" in slot 0 and sprite 3 with "x2" in slot 1.
                int _doubleIndex = 0;
                for (int i = 0; i < 5; i++)
                {
                    if (_PresentList[i] > 0)
                    {
                        m_DoubleSprite[_doubleIndex].spriteName = PRESENT_SPRITE_NAMES[i];
                        InitSpriteSize(m_DoubleSprite[_doubleIndex], i);
                        m_DoubleLbl[_doubleIndex].text = pre_X + _PresentList[i];
                        _doubleIndex++;
                    }
                }
                m_JumpWins[1].SetActive(true);
                break;
            case 3:
                int _triIndex = 0;
                for (int i = 0; i < 5; i++)
                {
                    if (_PresentList[i] > 0)
                    {
                        m_TriSprite[_triIndex].spriteName = PRESENT_SPRITE_NAMES[i];
                        InitSpriteSize(m_TriSprite[_triIndex], i);
                        m_TriLbl[_triIndex].text = pre_X + _PresentList[i];
                        _triIndex++;
                    }
                }
                // The three-kind window is element 4, not 2; four or five kinds fall to default
                // and open no window.
                m_JumpWins[4].SetActive(true);
                break;
            default:
                break;
        }

    }

    /// <summary>
    /// 三种不同图片尺寸的不同设置
    /// </summary>
    void InitSpriteSize(UISprite kSprite, int kIndex)
    {
        // Index 0 is 88 by 65, index 1 is 80 by 65, and every other index is 81 by 75.
        if (kIndex == 0)
        {
            kSprite.width = 88;
            kSprite.height = 65;
        }
        else if (kIndex == 1)
        {
            kSprite.width = 80;
            kSprite.height = 65;
        }
        else
        {
            kSprite.width = 81;
            kSprite.height = 75;
        }
    }

    /// <summary>
    /// 关闭关卡弹出来的窗口
    /// </summary>
    /// <param name="kIndex">三种不同界面的窗口</param>
    public void OnClick_CloseJumpWin(int kIndex)
    {
        // Index 1 to 5 closes m_JumpWins[index - 1]; the checks below run after any close.
        switch (kIndex)
        {
            case 1:
                m_JumpWins[0].SetActive(false);
                break;
            case 2:
                m_JumpWins[1].SetActive(false);
                break;
            case 3:
                m_JumpWins[2].SetActive(false);
                break;
            case 4:
                m_JumpWins[3].SetActive(false);
                break;
            case 5:
                m_JumpWins[4].SetActive(false);
                break;

        }
        //关闭完第96关切弹出来一个弹窗
        if (GameRunningData.m_pInstance.m_nCurrentSelectLevel == LevelStaticData.LEVEL_COUNT && !GameRunningData.m_pInstance.m_bIsStoryLevelAllPassed)
        {
            m_JumpWins[3].SetActive(true);
            SoundController.m_pInstance.PlaySoundByName("Star3_Light");

            GameRunningData.m_pInstance.m_bIsStoryLevelAllPassed = true;
            ProfileManager.GetInstance().SetBoolProfile(ProfileManager.m_sSaveFile + "StoryLevelAllPassed", true);
        }

        //过完前24关弹第一次的的生存模式提示
        if (GameRunningData.m_pInstance.m_nCurrentSelectLevel == 24 && !GameRunningData.m_pInstance.m_bSurvivalWinFirstShown)
        {
            GameRunningData.m_pInstance.m_bSurvivalWinFirstShown= true;
            ProfileManager.GetInstance().SetBoolProfile(ProfileManager.m_sSaveFile + "SurvivalWinFirstShown", true);
            m_JumpWins[2].SetActive(true);
            SoundController.m_pInstance.PlaySoundByName("Star3_Light");
        }
        // A free gift still unclaimed on level 1, 3 or 5 is offered again after any reward window
        // closes.
        if (IsShowFreeGift())
        {
            ShowFreeGift_AtSuccessWin();
        }
    }
    #endregion

    #region 退出和更多游戏

    public void OnCick_MoreGames()
    {
        Chartboost.showMoreApps(CBLocation.Default);
    }

    /// <summary>
    /// Cancel swaps the exit window back to the reminder panel, the reverse of ShowWinExit.
    /// </summary>
    public void OnClick_Cancel()
    {
        m_WinExit.SetActive(false);
        m_ReminderPanel.SetActive(true);
    }

    public void OnClick_Exit()
    {
        
        Application.Quit();
    }
    //点击退出
    void ShowWinExit()
    {
        m_ReminderPanel.SetActive(false);
        m_WinExit.SetActive(true);
    }

    #endregion

    #region 滑动积累首次
    /// <summary>
    /// Runs every frame; it does nothing until PreInitAddingScore sets m_bIsAddingScore, and it
    /// stops itself when the total is reached.
    /// </summary>
    void ProcessLogic_AddScore()
    {
        if (m_bIsAddingScore)
        {
            // Time.deltaTime is zero while Time.timeScale is 0, so the count only advances while
            // scaled time runs.
            m_fCurrentScore += m_fAddedSpeed * Time.deltaTime;

            if (!m_bIsSurvivalMode)
            {
                m_ScoreLable.text = m_fCurrentScore.ToString("f0");
                // The middle and right stars are in an if/else, so at most one of them appears in
                // a frame.
                if (m_fCurrentScore >= m_nStar2Score && m_bIsShowStarMiddle)
                {
                    PlayStarMiddleAnimation();
                    m_bIsShowStarMiddle = false;
                }
                else if (m_fCurrentScore >= m_fTotalScore && m_bIsShowStarRight)
                {
                    PlayStarRightAnimation();
                    m_bIsShowStarRight = false;
                }

                if (m_fCurrentScore >= m_fTotalScore)
                {
                    // The final label shows the exact total instead of the rounded running value,
                    // and the roll-up sound stops.
                    m_ScoreLable.text = m_fTotalScore.ToString();
                    m_bIsAddingScore = false;
                    PersistSoundController.m_pInstance.StopSoundByName("GetScoreCount_GameClear");
                    // A new high score plays its animation; otherwise the stored best for this
                    // level is shown with the best-record marker.
                    if (m_bIsShowNewHighScore)
                    {
                        PlayNewHighScoreAnimation();
                        m_bIsShowNewHighScore = false;
                        m_fCurrentScore = 0;
                    }
                    else
                    {
                        m_BestScoreLbl.text = GameRunningData.m_pInstance.m_LevelGrades[GameRunningData.m_pInstance.m_nCurrentSelectLevel - 1].ToString();
                        m_BestRecord.SetActive(true);
                    }
                }
            }
            else
            {
                m_ScoreLbl_Survive.text = m_fCurrentScore.ToString("f0");
                // Survival has no stars; it only ends the count and shows either the new-record
                // animation or the best survival score.
                if (m_fCurrentScore >= m_fTotalScore)
                {
                    m_ScoreLbl_Survive.text = m_fTotalScore.ToString();
                    m_bIsAddingScore = false;
                    PersistSoundController.m_pInstance.StopSoundByName("GetScoreCount_GameClear");
                    if (m_bIsShowNewHighScore)
                    {
                        PlayNewHighScoreAnimation();
                        m_bIsShowNewHighScore = false;
                    }
                    else
                    {
                        m_BestScoreLbl_Survival.text = GameRunningData.m_pInstance.m_nSurviveMaxScore.ToString();
                        m_BestRecord_Survival.SetActive(true);
                    }
                }
            }

            
        }
    }
    #endregion

    #region 滑动积累金钱
    /// <summary>
    /// Picks the story or survival reward labels from the mode copied when the roll-up started.
    /// </summary>
    void ProcessLogic_AddCurrency()
    {
        if (m_bIsAddingCandy || m_bIsAddingGem)
        {
            if (!m_bIsSurvivalMode)
            {
                AddCurrencyLblNum(m_AwardCandy_Added, m_AwardGem_Added);
            }
            else
            {
                AddCurrencyLblNum(m_AwardCandy_Added_Survive, m_AwardGem_Added_Survive);
            }
        }
    }

    void AddCurrencyLblNum(UILabel kCandyLbl, UILabel kGemLbl )
    {
        // Candy and gems count on their own, so one can finish before the other; each stops once
        // its running value goes past its total.
        if (m_bIsAddingCandy)
        {
            m_fCurCandyNum += m_fAddedCandySpeed * Time.deltaTime;
            kCandyLbl.text = "+" + m_fCurCandyNum.ToString("f0");
            
            if (m_fCurCandyNum > m_fTotalCandyNum)
            {
                kCandyLbl.text = "+" + m_fTotalCandyNum.ToString("f0");
                m_bIsAddingCandy = false;
            }
        }
        if (m_bIsAddingGem)
        {
            m_fCurGemNum += m_fAddedGemSpeed * Time.deltaTime;
            kGemLbl.text = "+" + m_fCurGemNum.ToString("f0");
            
            if (m_fCurGemNum > m_fTotalGemNum)
            {
                kGemLbl.text = "+" + m_fTotalGemNum.ToString("f0");
                m_bIsAddingGem = false;
            }
        }
    }
    #endregion

    /// <summary>
    /// Each frame: Escape opens the exit window, then the score and currency roll-ups advance.
    /// </summary>
    void Update()
    {
        //Android
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            ShowWinExit();
        }
        ProcessLogic_AddScore();

        ProcessLogic_AddCurrency();
    }

    /// <summary>
    /// Clears the background-trip flags so the next pause callback after re-enabling can open the
    /// pause window.
    /// </summary>
    private void OnEnable()
    {
        m_bIsFocus = false;
        m_bIsPause = false;

        // These are static events, so they are subscribed here and removed in OnDisable, which
        // stops calls into a disabled or destroyed controller.
        PGIAPManager.OnBillingStart += CallBack_BillingStart;
        PGIAPManager.OnBillingFinished += CallBack_BillingFinished;
        PGIAPManager.OnCannotPay += CallBack_CannotConnectStore;
    }

    private void OnDisable()
    {
        PGIAPManager.OnBillingStart -= CallBack_BillingStart;
        PGIAPManager.OnBillingFinished -= CallBack_BillingFinished;
        PGIAPManager.OnCannotPay -= CallBack_CannotConnectStore;
    }
}
