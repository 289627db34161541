/*
 * Tracks the current level's score and combo and derives its star rating. AddScore multiplies an
 * enemy's base score by a rate chosen from the current combo, then counts the kill toward the
 * combo and the best combo; SetComboZero ends a streak. Enemy totals come from the level's spawn
 * tables and are -1 in survival mode. InitScript clears the score and combos between levels, and
 * Awake sets the singleton.
 */
using UnityEngine;

/// <summary>
/// 游戏分数：目前只是纯数字
/// </summary>

public class Score : MonoBehaviour {
    
    public UILabel m_PlayingScoreLabel;                            // 显示在游戏界面上分数
    public int     m_nComboCount = 0;                              // 连击数

    /// <summary>
    /// Highest combo reached in this level; GetStarLevel reads it.
    /// </summary>
    int     m_nMaxCombo = 0;                                // 本关最大连击数

    public int       m_nCurrentScore;                              // 得分

    /// <summary>
    /// Sum of the base scores of every enemy spawned in the level, or -1 in survival mode.
    /// </summary>
    int     m_EnemyTotalScore;                             
    
    #region -------------------singleton---------------------

    public static Score m_pInstance = null;

    #endregion
    
    /// <summary>
    /// Walks the first m_EnemySpawnNum spawn entries and the first m_EnemyCount enemies of each,
    /// adding their base scores. A null level leaves the previous total unchanged.
    /// </summary>
    public void SetEnemyTotalScore(LevelLogicInfo kLevelInfo)                               // 计算敌人总分
    {
        if (kLevelInfo == null)
        {
            Debug.LogError("关卡数据位空！");
            return;
        }

        if (GameRunningData.m_pInstance.m_bIsSurvivalMode)
        {
            m_EnemyTotalScore = -1;
            return;
        }

        int score = 0;
        
        int spawnNum = kLevelInfo.m_EnemySpawnNum;

        for (int i = 0; i < spawnNum; ++i)
        {
            SpawnInfo spawnInfo = kLevelInfo.m_SpawnInfo[i];
            int enemyCount = spawnInfo.m_EnemyCount;

            for (int j = 0; j < enemyCount; ++j)
            {
                EnemyInfo enemyInfo = spawnInfo.m_EnemyInfo[j];
                score += GetBasicScore(enemyInfo.m_EnemyType);
            }
        }

        m_EnemyTotalScore = score;
        
    }

    public int GetEnemyTotalScore()
    {
            if (GameRunningData.m_pInstance.m_bIsSurvivalMode)
        {
            return -1;
        }
        return m_EnemyTotalScore;
    }

    /// <summary>
    /// Sums the spawn counts without looking at enemy types. Returns -1 for a null level or in
    /// survival mode.
    /// </summary>
    public int GetEnemyCountInLevel(LevelLogicInfo kLevelInfo)                         // 计算此关卡一共多少敌人
    {
        if (kLevelInfo == null)
        {
            Debug.LogError("关卡数据位空！");
            return -1;
        }

        if (GameRunningData.m_pInstance.m_bIsSurvivalMode)
        {
            return -1;
        }

        int totalNum = 0;

        int spawnNum = kLevelInfo.m_EnemySpawnNum;

        for (int i = 0; i < spawnNum; ++i)
        {
            totalNum += kLevelInfo.m_SpawnInfo[i].m_EnemyCount;
        }

        return totalNum;
    }

    /// <summary>
    /// Starts at one star, adds one for a full-HP fence, and adds one if the best combo reaches 35%
    /// of the level's enemies, truncated. With 20 enemies the threshold is (int)7.0 = 7. In
    /// survival mode the count is -1, so (int)(-0.35) = 0 and any combo earns the star.
    /// </summary>
    public int GetStarLevel()
    {
        int nCurrentStarLevel = 1;
        int nEnemyCount = GetEnemyCountInLevel(LevelManager.m_pInstance.m_LevelLogicInfo);

        if (FenceMgr.m_pInstance.IsHPFull())
        {
            nCurrentStarLevel++;
        }

        if (m_nMaxCombo >= (int)(nEnemyCount * 0.35f))
        {
            nCurrentStarLevel++;
        }

        return nCurrentStarLevel;
    }

    public int GetMaxCombo()
    {
        return m_nMaxCombo;
    }

    // 增加分数
    public void AddScore(ENEMY_TYPE kEnemyType)
    {
        // The rate uses the combo count before this kill is added. At combo 9 the rate is 1.0, so
        // a 200-point miner scores 200. The next kill, at combo 10, scores (int)(1.1 * 200) = 220.
        float comboRate = GetComboRate();
        int basicScore  = GetBasicScore(kEnemyType);
        int score       = (int)(comboRate * basicScore);

        m_nCurrentScore += score;
        
        m_nComboCount++;
        SetMaxCombo();
        ShowScore();

    }

    private void ShowScore()
    {
       m_PlayingScoreLabel.text = "分数 " + m_nCurrentScore.ToString();
    }

    /// <summary>
    /// Fire balls and any enemy type not listed here are worth 0.
    /// </summary>
    private int GetBasicScore(ENEMY_TYPE kEnemyType)
    {
        switch (kEnemyType)
        {
            case ENEMY_TYPE.ENEMY_ZOMBIE_GIRL:
                return 100;
            case ENEMY_TYPE.ENEMY_ZOMBIE_MINER:
                return 200;
            case ENEMY_TYPE.ENEMY_ZOMBIE_DOG:
                return 150;
            case ENEMY_TYPE.ENEMY_PUMPKINMAN:
                return 180;
            case ENEMY_TYPE.ENEMY_ZOMBIE_GHOST:
                return 500;
            case ENEMY_TYPE.ENEMY_ZOMBIE_SPRINGBROTHER:
                return 700;
            case ENEMY_TYPE.ENEMY_ZOMBIE_PRISONER:
                return 100;

            case ENEMY_TYPE.FIRE_BALL:
                return 0;

            case ENEMY_TYPE.ENEMY_ZOMBIE_BUTCHER:
                return 3000;
            case ENEMY_TYPE.ENEMY_QUEUE:
                return 2000;

            case ENEMY_TYPE.ENEMY_ZOMBIE_CANDY:
                return 200;
            case ENEMY_TYPE.ENEMY_ZOMBIE_GEM:
                return 500;
            default:
                return 0;
        }
    }

    /// <summary>
    /// The bands are 0–9 at 1x, 10–19 at 1.1x, 20–29 at 1.5x, 30–49 at 2x, 50–99 at 4x, and 100 or
    /// more at 10x. A negative count also falls through to 10x.
    /// </summary>
    private float GetComboRate()
    {
        if (m_nComboCount >= 0 && m_nComboCount < 10)
        {
            return 1;
        }
        else if (m_nComboCount >= 10 && m_nComboCount < 20)
        {
            return 1.1f;
        }
        else if (m_nComboCount >= 20 && m_nComboCount < 30)
        {
            return 1.5f;
        }
        else if (m_nComboCount >= 30 && m_nComboCount < 50)
        {
            return 2.0f;
        }
        else if (m_nComboCount >= 50 && m_nComboCount < 100)
        {
            return 4.0f;
        }
        else
        {
            return 10.0f;
        }
    }

    public void SetComboZero()
    {
        // The best combo is updated before the count is cleared, so the final streak still counts.
        SetMaxCombo();
        m_nComboCount = 0;
    }

    //设置最大连击数
    private void SetMaxCombo()
    {
        if (m_nComboCount > m_nMaxCombo)
        {
            m_nMaxCombo = m_nComboCount;
        }
		// Each call in which the combo exceeds the stored MAX_COMBO progress reports 1 to the
		// achievement manager; CountAchData decides how that value is stored.
		if (m_nComboCount>GameRunningData.m_pInstance.m_AchievementProgress_Category[(int)ACHIEVEMENT_TYPE.MAX_COMBO])
		{
			AchievementManager.GetInstance().CountAchData(ACHIEVEMENT_TYPE.MAX_COMBO,1);
		}
    }

    void Awake()
    {
        m_pInstance = this;
    }

    public void InitScript()
    {
        ResetLogic();
    }

    void ResetLogic()
    {
        m_nComboCount = 0;
        m_nMaxCombo = 0;
        m_nCurrentScore = 0;

    }

    void Start()
    {
        
    }

    void Update()
    {
    }
}
