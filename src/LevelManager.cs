using UnityEngine;

/*
 * Runs a round in the Game scene: InitScript sets up the selected story level or a survival run
 * (its LevelLogicInfo, the equipped lightning's level, the round's flags, every in-game manager),
 * then the tips chain; EnemyManager spawns the waves and calls ChangeState(WIN), FenceBase
 * ChangeState(LOSE), and the game's UI ChangeState(PAUSE/PLAYING). The state is kept in
 * GameRunningData.m_GameState.
 */
public class LevelManager : MonoBehaviour
{
    public static LevelManager m_pInstance = null;

    public delegate void Delegate_InitUIData();
    public static event Delegate_InitUIData event_InitUIData;

    public delegate void Delegate_ShowItem();
    public static Delegate_ShowItem delegate_ShowItem;

    public GameUIController m_GameUIController;     // opens the win and game-over windows

    public LevelLogicInfo m_LevelLogicInfo;
    public int m_nCurrentWave;

    // Rewards
    const int LEVEL_CANDY_PER_STAR = 30;
    const int LEVEL_GEM_FIRST_THREE_STARS = 1;
    const int SURVIVE_CANDY_PER_WAVE = 10;
    const int SURVIVE_WAVES_PER_GEM = 10;

    // Currency held when the round began: what it has brought since is the difference
    int m_nStartCandyNum;
    int m_nStartGemNum;

    // The level whose losses m_nLoseTimes counts
    static int m_nLoseLevel;

    public GAME_STATES m_GameState
    {
        get { return GameRunningData.m_pInstance.m_GameState; }
        set { GameRunningData.m_pInstance.m_GameState = value; }
    }

    void Awake()
    {
        m_pInstance = this;
    }

    void Start()
    {
        InitScript();
    }

    // The next Game scene's UI registers anew
    void OnDestroy()
    {
        if (m_pInstance == this)
        {
            event_InitUIData = null;
        }
    }

    public LevelLogicInfo GetLevelLogicInfo()
    {
        return m_LevelLogicInfo;
    }

    public void InitScript()
    {
        GameRunningData kData = GameRunningData.m_pInstance;
        int nLevel = kData.m_nCurrentSelectLevel;

        if (kData.m_bIsSurvivalMode)
        {
            m_LevelLogicInfo = LevelStaticData.CreateSurvivalLogicInfo();
        }
        else
        {
            m_LevelLogicInfo = LevelStaticData.CreateLevelLogicInfo(nLevel);
            m_LevelLogicInfo.ChangeSpawnOrder();
            if (m_nLoseLevel != nLevel)
            {
                m_nLoseLevel = nLevel;
                kData.m_nLoseTimes = 0;
            }
        }

        // Equipped skills
        kData.m_nLightningLevel = kData.m_CurrentLightningType == LIGHTNING_TYPE.LIGHTNING_NONE ? 0 : kData.m_CurrentLightningLevels[(int)kData.m_CurrentLightningType];

        // The round's flags
        kData.m_IsTapped = false;
        kData.m_bIsUsingSlowDownItem = false;
        kData.m_bCanForcePause = false;
        kData.m_nGameScore = 0;
        m_nCurrentWave = 0;
        m_nStartCandyNum = kData.m_nCandyNums;
        m_nStartGemNum = kData.m_nGemNums;
        m_GameState = GAME_STATES.STATE_PLAYING;

        SelfAdaption.m_pInstance.InitScript();
        Score.m_pInstance.InitScript();
        Score.m_pInstance.SetEnemyTotalScore(m_LevelLogicInfo);
        FenceMgr.m_pInstance.InitScript();
        EnemyManager.m_pInstance.InitScript();
        EffectManager.m_pInstance.InitScript();
        DropItemManager.m_pInstance.InitScript();
        TouchManager.m_pInstance.InitScript();
        BombItem.m_pInstance.InitScript();
        LastWaveReset.InitScript();
        ItemUsedInfo.GetInstance().ResetLogic();
        LightningMgr.m_pInstance.InitScript();

        if (event_InitUIData != null)
        {
            event_InitUIData();
        }
        if (DropItemBase.delegate_Refresh != null)
        {
            DropItemBase.delegate_Refresh();
        }
        if (EnemyManager.delegate_showLevelInfo != null)
        {
            EnemyManager.delegate_showLevelInfo(kData.m_bIsSurvivalMode ? 1 : nLevel);
        }

        // Tips, one after another; the last one restores the time scale and shows the items
        ThreeStarTip.GetInstance().HandleMessage(nLevel);
    }

    public void ReStart()
    {
        InitScript();
    }

    public void ChangeState(GAME_STATES kState)
    {
        m_GameState = kState;
        switch (kState)
        {
            case GAME_STATES.STATE_PLAYING:
                TimeScaleToos.SetTimeScale(1f);
                break;
            case GAME_STATES.STATE_PAUSE:
                TimeScaleToos.SetTimeScale(0f);
                break;
            case GAME_STATES.STATE_WIN:
                m_GameUIController.gameObject.SendMessage("MSG_Open_GameWinWindow");
                break;
            case GAME_STATES.STATE_LOSE:
                if (!GameRunningData.m_pInstance.m_bIsSurvivalMode)
                {
                    GameRunningData.m_pInstance.m_nLoseTimes++;
                }
                m_GameUIController.gameObject.SendMessage("MSG_Open_GameOverWindow");
                break;
        }
    }

    // Story win: candy for each star, a gem the first time the level gets three
    public void AddLevelReward(int kLevelId, int kStars)
    {
        MainSceneCurrencyShop.GetInstance().GetCandy(kStars * LEVEL_CANDY_PER_STAR);
        if (kStars == 3 && GameRunningData.m_pInstance.m_LevelRates[kLevelId - 1] < 3)
        {
            MainSceneCurrencyShop.GetInstance().GetGem(LEVEL_GEM_FIRST_THREE_STARS);
        }
    }

    // Survival over: candy for the waves and the best combo, a gem every ten waves; the records
    // (the score too: the game-over window sets it only after this save)
    public void AddSurviveReward(int kWave, int kMaxCombo)
    {
        GameRunningData kData = GameRunningData.m_pInstance;
        if (Score.m_pInstance.m_nCurrentScore > kData.m_nSurviveMaxScore)
        {
            kData.m_nSurviveMaxScore = Score.m_pInstance.m_nCurrentScore;
        }
        if (kWave > kData.m_nSurviveMaxWave)
        {
            kData.m_nSurviveMaxWave = kWave;
        }
        if (kMaxCombo > kData.m_nSurviveMaxCombo)
        {
            kData.m_nSurviveMaxCombo = kMaxCombo;
        }
        MainSceneCurrencyShop.GetInstance().GetCandy(kWave * SURVIVE_CANDY_PER_WAVE + kMaxCombo);
        MainSceneCurrencyShop.GetInstance().GetGem(kWave / SURVIVE_WAVES_PER_GEM);
        ProfileManager.GetInstance().SaveProfileFile();
    }

    public int GetNewCandyNum()
    {
        return GameRunningData.m_pInstance.m_nCandyNums - m_nStartCandyNum;
    }

    public int GetNewGemNum()
    {
        return GameRunningData.m_pInstance.m_nGemNums - m_nStartGemNum;
    }
}
