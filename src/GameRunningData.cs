/*
 * Holds the game's shared runtime state in one MonoBehaviour that other classes reach through the
 * static m_pInstance and whose public fields they read and write directly. Awake publishes the
 * instance and keeps the object across scene loads. Start then loads saved data, allocates the
 * per-level, per-item and per-skill arrays, fills the fixed new-enemy and level-present tables,
 * and initialises the profile manager. Level ids in those tables start at 1, while arrays indexed
 * by level start at 0, so level n is stored at index n - 1.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameRunningData : MonoBehaviour
{
    public bool m_bIsSurvivalMode;
    public bool m_bIsUsingSlowDownItem;
    public bool m_bIsClickedBoy;
    public bool m_bCanForcePause;
    public int  m_nLoseTimes;                       // 当前关卡输的次数
    public bool m_bLightningFirstUsed;
    public bool m_bBombItemFirstUsed;
    public bool m_bSlowAndDoubleHPFirstUsed;
    public bool m_bIsStoryLevelAllPassed;
    public bool m_bBombItemWinFirstShown;
    public bool m_bSurvivalWinFirstShown;
    public bool m_bSlowAndDoubleWinFirstShown;

	//将用于接下来的游戏过程
    public int m_nCurrentSelectChapter = 1;
    /// <summary>
    /// Chapter and level selection default to 1, matching the 1-based level ids used by the present
    /// and new-enemy tables.
    /// </summary>
    public int m_nCurrentSelectLevel = 1;
	public int m_nWhichWindow;			// 当前进入的窗口
    
	//不用于接下来的游戏过程，用于在之后确认是否需要存储
    public bool m_bMusicOn = true;
    public bool m_bSoundOn = true;          // 是否声音（3个音效）都开启,true不会改变音量，false会改变音量
    public bool m_bCanChangeVolume = true;

    public bool m_FenceHpFullFlag = true; //记录当前防御塔是否满血,主要是应用到提示文字动画那边
    public GAME_STATES m_GameState;					// 游戏状态
	
  public int m_nGameScore;				// 本关游戏分数
	
	public int m_nLightningLevel;			// 当前闪电等级
	
	public int[] m_ItemNums;				// 各道具的持有数
	
	public int m_nCandyNums;				// 糖果持有数
	public int m_nGemNums;					// 钻石持有数
	
	public FENCE_STATE m_CurrentFenceState = FENCE_STATE.GOOD;      // 防御塔目前是刚修好的，还是残缺的状态

	public FENCE_TYPE    m_CurrentFenceType;        // 防御塔当前类型
	public LIGHTNING_TYPE m_CurrentLightningType;
	public BUFF_TYPE      m_CurrentBuffType;
	
	public int[]  m_CurrentFenceLevels;     // 防御塔当前的技能等级
	public int[]  m_CurrentLightningLevels; 
	public int[]  m_CurrentBuffLevels;         
	public bool[] m_isBuffUsed; //咖啡花是否用过，如果用过，这个数组对应该种类型的技能对应为true

	
    public int[] m_LevelRates; // 存储当前玩家第i关对应的评星数/100
    public int[] m_LevelGrades; // 存储当前玩家第i关对应的评分


    // 关卡编号，对应顺序的各种敌人类型，通过此表，可以知道2-3关这一关开始，第一次出现了僵尸狗，等信息 
    public Dictionary<int, ENEMY_TYPE> NewEnemy_Level;

	public int    m_nCurrentDay = 1;                 // 当前进行到哪一天，天数从1开始记，主要用于底部UI按钮显示哪一天，前5天免费查看一个天数

	public bool m_bIsGiftBought;     // 是否已经购买礼包了。true为购买；false为没
	public bool m_bIs001GiftBought;     // 是否已经购买0.01礼包中的某关后面关卡了，true为购买；false为没

	public bool m_bIsFreeGiftGotAtLevel_01;						//是否在1-1那关下载了限时关卡包
	public bool m_bIsFreeGiftGotAtLevel_03;
	public bool m_bIsFreeGiftGotAtLevel_05;
	public bool m_bExitClicked;                                 //退出按钮，帮助点压原理图片按钮
	public bool m_IsAllLevelUnLocked;							//是否全部开锁
	public bool m_IsSurvivalModeUnLocked;						//存档页面的生存模式是否已经解锁了
	public string m_sLastLoginDay;								//上次登录日期
	public bool m_bIsGot;										//当天登录是否领取了楼    
	public int m_nSurviveMaxScore;								//生存模式历史最高分
	public int m_nSurviveMaxCombo;								//生存模式历史最高连击
	public int m_nSurviveMaxWave;								//生存模式历史最高墓碑波
	/// <summary>
	/// The array is sized when the component is created, but each slot stays null until
	/// InitPresentInfo runs from Start.
	/// </summary>
	public PresentInfo[] PRESENT_INFOS = new PresentInfo[LevelStaticData.LEVEL_COUNT];   //定义所有关卡的奖品信息
	public bool[] m_bIsPresentGiven;
	public int[] m_AchievementProgress_Category;				//成就进度记录
	public bool[] m_AchievementIsGot;							//成就获得情况记录
	public List<int> m_NoTap_PassedLevel;						//记录全程没有点击的关卡
	public bool m_IsTapped;										//指示是否在游戏中点击了屏幕

    /// <summary>
    /// Awake sets the static instance, so Start methods of objects loaded with it can already use
    /// m_pInstance; the frame-rate target set here applies to the whole application.
    /// </summary>
    void Awake()
    {
        m_pInstance = this;
        MyDebug.Log("GamingRunningData Awake");
        DontDestroyOnLoad(gameObject);

		Application.targetFrameRate = 100;

    }

    /// <summary>
    /// Order matters: saved data is loaded first, then Init allocates the arrays and tables, then
    /// the profile manager is initialised. Init replaces each array it allocates with a fresh
    /// zero-filled one.
    /// </summary>
    void Start()
    {
        DataManager.LoadAll();
        Init();
        ProfileManager.GetInstance().Init();
        InitDebugMode();
    }

    /// <summary>
    /// In debug mode the CollectInfoManager collection flag is cleared.
    /// </summary>
    void InitDebugMode()
    {
        if (PGIAPManager.sharedInstance.debugMode)
        {
            CollectInfoManager.instance.enableUMeng = false;
        }
    }

    // Initialize all the variables
    void Init()
    {
        // Both arrays are indexed by level id minus one.
        m_LevelRates = new int[LevelStaticData.LEVEL_COUNT];
        m_LevelGrades = new int[LevelStaticData.LEVEL_COUNT];
        m_ItemNums = new int[Common.ITEM_COUNT];
        // Each skill kind has three groups; SkillStore indexes these arrays with its 1-based group
        // number minus one.
        m_CurrentFenceLevels = new int[3];
        m_CurrentLightningLevels = new int[3];
        m_CurrentBuffLevels = new int[3];
        m_isBuffUsed = new bool[3];
        InitNewEnemyTypeInLevel();
		m_bIsPresentGiven = new bool[LevelStaticData.LEVEL_COUNT];
		InitPresentInfo();
		m_AchievementProgress_Category = new int[(int)ACHIEVEMENT_TYPE.ACHIEVEMENT_TYPE_COUNT];
		// Sized from the achievement manager's count, so that manager must be usable when Init
		// runs.
		m_AchievementIsGot = new bool[AchievementManager.GetInstance().GetAchievementsCount()];
		m_NoTap_PassedLevel = new List<int>();
    }

    // Initialize new enemy type information
    void InitNewEnemyTypeInLevel()
    {
        // Keys are 1-based level ids, and a level with no key introduces no new enemy type. Level
        // 1 maps to ENEMY_NONE. Dictionary.Add throws on a duplicate key, so each level can appear
        // only once.
        NewEnemy_Level = new Dictionary<int, ENEMY_TYPE>();
        NewEnemy_Level.Add(1, ENEMY_TYPE.ENEMY_NONE);
        NewEnemy_Level.Add(3, ENEMY_TYPE.ENEMY_ZOMBIE_DOG);
        NewEnemy_Level.Add(5, ENEMY_TYPE.ENEMY_PUMPKINMAN);
        NewEnemy_Level.Add(9, ENEMY_TYPE.ENEMY_ZOMBIE_MINER);
        NewEnemy_Level.Add(13, ENEMY_TYPE.ENEMY_ZOMBIE_GHOST);
        NewEnemy_Level.Add(16, ENEMY_TYPE.ENEMY_ZOMBIE_PRISONER);
        NewEnemy_Level.Add(18, ENEMY_TYPE.ENEMY_QUEUE);
        NewEnemy_Level.Add(22, ENEMY_TYPE.ENEMY_ZOMBIE_BUTCHER);
        NewEnemy_Level.Add(26, ENEMY_TYPE.ENEMY_ZOMBIE_SPRINGBROTHER);
    }

    void InitPresentInfo()
    {
        // Every slot first gets a default PresentInfo, so a level without a present still has a
        // non-null entry.
        for (int i = 0; i < LevelStaticData.LEVEL_COUNT; i++)
        {
            PRESENT_INFOS[i] = new PresentInfo();
        }

        // The arguments after the level id are the gem, candy, bomb, slow and double counts. For
        // example, level 29 gives 500 candy and 2 bombs.
        SetLevelPresentInfo(1, 0, 0, 3, 0, 0);
        SetLevelPresentInfo(3, 0, 0, 0, 2, 2);
        SetLevelPresentInfo(8, 1, 0, 0, 0, 0);
        SetLevelPresentInfo(11, 0, 0, 1, 0, 0);
        SetLevelPresentInfo(20, 0, 0, 0, 1, 0);
        SetLevelPresentInfo(24, 2, 0, 0, 0, 0);
        SetLevelPresentInfo(26, 0, 0, 0, 0, 1);
        SetLevelPresentInfo(27, 0, 300, 0, 0, 0);
        SetLevelPresentInfo(29, 0, 500, 2, 0, 0);
        SetLevelPresentInfo(36, 3, 0, 0, 0, 0);
        SetLevelPresentInfo(40, 0, 0, 0, 2, 0);
        SetLevelPresentInfo(46, 5, 0, 0, 0, 0);
        SetLevelPresentInfo(50, 0, 1000, 0, 0, 0);
        SetLevelPresentInfo(56, 0, 800, 0, 0, 2);
        SetLevelPresentInfo(60, 0, 0, 5, 0, 0);
        SetLevelPresentInfo(66, 6, 0, 0, 0, 0);
        SetLevelPresentInfo(70, 0, 200, 0, 0, 0);
        SetLevelPresentInfo(76, 0, 0, 2, 2, 2);
        SetLevelPresentInfo(80, 0, 5000, 0, 0, 0);
        SetLevelPresentInfo(86, 10, 0, 0, 0, 0);
        SetLevelPresentInfo(90, 0, 10000, 0, 0, 0);
        SetLevelPresentInfo(96, 50, 0, 0, 0, 0);
    }

    /// <summary>
    /// Converts the 1-based level id to index kLevelId - 1 and marks that present NOT_NULL. Ids
    /// outside 1..LEVEL_COUNT throw IndexOutOfRangeException.
    /// </summary>
    void SetLevelPresentInfo(int kLevelId, int kGemNum, int kCandyNum, int kBombNum, int SlowNum, int DoubleNum)
    {
        PRESENT_INFOS[kLevelId - 1].SetPresentInfo(kGemNum, kCandyNum, kBombNum, SlowNum, DoubleNum);
        PRESENT_INFOS[kLevelId - 1].m_PType = PRESENT_TYPE.NOT_NULL;
    }
    
    
    // The single instance of GameRunningData
    public static GameRunningData m_pInstance = null;
}
