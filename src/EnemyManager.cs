/*
 * Drives enemy waves for a level. Each frame Update runs ProcessEnemySpawn, which uses elapsed
 * time, live enemies and game mode to decide when CreateEnemyWave should spawn the next SpawnInfo
 * entry. It then runs ProcessTimer, which ticks the TimerSpawn entries holding enemies whose spawn
 * is delayed. Enemy objects move between m_EnemyAlive and m_EnemyDeadPool, so finished enemies are
 * reused by type instead of rebuilt. InitScript must run after Awake for each level: its
 * ResetLogic destroys every tracked enemy and refills the pool, then it reloads level data and the
 * wave interval. A buff may swap one enemy of a wave for a special type, and survival mode replays
 * the later waves with rising difficulty.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using System;

public class EnemyManager : MonoBehaviour {

    /// <summary>
    /// Prefabs indexed by the integer value of ENEMY_TYPE; GetEnemyFromPool and InitDeadPool
    /// instantiate from here, and CreateEnemy rejects types outside its length.
    /// </summary>
    public GameObject[] m_EnemyData;

    private int m_nCurrentSpawnCounter;                     //刷怪波次计数
    public int m_nCurrentSpawnCounterShownInSurive;         //屏幕上实际展现的波次计数(无被过滤掉的波次)
    private int m_nCurrentWaveCreatedEnemyCount;            //当前正在刷的这波怪创建了多少个了 

    /// <summary>
    /// Wave data for the current level, fetched in InitScript; while it is null ProcessEnemySpawn
    /// does nothing.
    /// </summary>
    public LevelLogicInfo m_LevelLogicInfo;
    /// <summary>
    /// Seconds that must pass between waves: level time divided by wave count in InitScript,
    /// replaced for the last wave, and lowered by 0.5 on each survival loop.
    /// </summary>
    private float m_EnemyFrequency;
    /// <summary>
    /// Seconds since the last successful wave, which also times the delay before the first wave;
    /// reset to 0 only when CreateEnemyWave returns true.
    /// </summary>
    private float m_TimeCount;
    /// <summary>
    /// Raised by 0.5 on each survival loop and put back to 1 in InitScript.
    /// </summary>
    public float m_EnemySpeedAddedRate = 1.0f;

    /// <summary>
    /// Each enemy object this class tracks sits in one of these two lists: GetEnemyFromPool moves
    /// it to m_EnemyAlive, and RemoveEnemy moves it back to the pool.
    /// </summary>
    public List<GameObject> m_EnemyAlive;
    public List<GameObject> m_EnemyDeadPool;

    /// <summary>
    /// Pending delayed spawns added by CreateEnemyAfterWait; the win check waits until this list is
    /// empty.
    /// </summary>
    public List<TimerSpawn> m_TimerList;

    /// <summary>
    /// Bag of unused column indices into Common.ENEMY_POS_X; random placements draw from it without
    /// repeats, and it refills once empty.
    /// </summary>
    private List<int> m_PosIndex ;

    /// <summary>
    /// Set to the latest instance in Awake.
    /// </summary>
    public static EnemyManager m_pInstance = null;

    public UISlider enemyProgressBar;                       //进度条

    /// <summary>
    /// Latches once the win state is requested, so ProcessEnemySpawn does not request it again;
    /// cleared by ResetLogic.
    /// </summary>
    private bool m_bIsWin = false;

    /// <summary>
    /// True when the last object came from the pool and false when it was newly instantiated;
    /// CreateEnemy sends MSG_REBORN only while it is true.
    /// </summary>
    private bool m_bInitRebornInfo = true;
    public delegate void Delegate_ShowLastWave();
    /// <summary>
    /// Invoked at most once per last wave, guarded by LastWaveReset.isLastWaveCreated, before that
    /// wave's enemies spawn.
    /// </summary>
    public static Delegate_ShowLastWave delegate_showLastWave;

    public delegate void Delegate_ShowLevelInfo(int kLevelID);
    /// <summary>
    /// Receives the displayed survival wave number after each survival wave.
    /// </summary>
    public static Delegate_ShowLevelInfo delegate_showLevelInfo;

    #region 对象池管理
    /// <summary>
    /// Scans the dead pool for the first live object whose ZombieBase has the requested type,
    /// activates it and moves it to the alive list. With no match it instantiates the type's prefab
    /// at the dead-enemy position and adds that copy only to the alive list. The index
    /// (int)kEnemyType is not range-checked here, so callers must pass a type inside m_EnemyData.
    /// </summary>
    public GameObject GetEnemyFromPool(ENEMY_TYPE kEnemyType)
    {
        for (int i = 0; i < m_EnemyDeadPool.Count; i++)
        {
            GameObject enemy = m_EnemyDeadPool[i];
            if (enemy)
            {
                ZombieBase script = enemy.GetComponent("ZombieBase") as ZombieBase;
                if (script != null && script.m_EnemyType == kEnemyType)
                {
                    enemy.SetActive(true);
                    // Removing inside the loop is harmless because the method returns right after.
                    m_EnemyDeadPool.Remove(enemy);
                    m_EnemyAlive.Add(enemy);
                    m_bInitRebornInfo = true;
                    return enemy;
                }
            }
        }

        GameObject kObj = Instantiate(m_EnemyData[(int)kEnemyType], Common.DEAD_ENEMY_POS, Quaternion.identity) as GameObject;
        kObj.name += "_new";
        m_EnemyAlive.Add(kObj);
        // Marks the object as fresh so CreateEnemy skips MSG_REBORN for it.
        m_bInitRebornInfo = false;
        return kObj;
    }

    /// <summary>
    /// Takes a fire ball from the pool, places it at the given point and starts it in the move
    /// state; it bypasses CreateEnemy, so no InitEnemyMove message, scale or wave count is applied.
    /// </summary>
    public void CreateFireBall(Vector3 kFireBallPos)
    {
        GameObject fireBallObj = GetEnemyFromPool(ENEMY_TYPE.FIRE_BALL);
        ZombieBase script = fireBallObj.GetComponent<ZombieBase>();

        fireBallObj.transform.position = kFireBallPos;
        script.ChangeState(ENEMY_STATE.STATE_MOVE);
    }
    #endregion

    //刷出一只怪物
    private void CreateEnemy(int kHNum, int kVNum, EnemyInfo kInEnemyInfo)
    {
        // The count rises before the type check, so a rejected entry still counts toward the total
        // that ProcessEnemySpawn compares with the wave's m_EnemyCount.
        m_nCurrentWaveCreatedEnemyCount++;

        int _EnemyIndex = (int)kInEnemyInfo.m_EnemyType;
        if (_EnemyIndex >= m_EnemyData.Length || _EnemyIndex < 0)
        {
            Debug.LogError("_EnemyIndex out of range at CreateEnemy.  _EnemyIndex : " + _EnemyIndex);
            return;
        }

        GameObject EnemyObj = GetEnemyFromPool(kInEnemyInfo.m_EnemyType);

        EnemyObj.SetActive(true);
        // InitEnemyMove is sent before MSG_REBORN and before positioning; only recycled objects
        // also get MSG_REBORN with their move type.
        EnemyObj.SendMessage("InitEnemyMove", kInEnemyInfo);
        if (m_bInitRebornInfo) {
            EnemyObj.SendMessage("MSG_REBORN", kInEnemyInfo.m_MoveType);
        }
        // Puts the flag back to its default so it describes only the object just taken.
        m_bInitRebornInfo = true;

        // Position and default scale are set last, overriding wherever the object was parked.
        EnemyObj.transform.position = GetEnemyPos(kHNum, kVNum, kInEnemyInfo.m_EnemyType);
        EnemyObj.transform.localScale = new Vector3(Common.ORIGIN_SCALE, Common.ORIGIN_SCALE, 1);
    }

    //没有延迟的僵尸立即刷出，否则等待一段时间再刷出
    private void CreateEnemyAfterWait(EnemyInfo kEnemyInfo)
    {
        // An exact zero wait spawns now at the entry's own grid cell. Any other value hands
        // CreateEnemy, the wait and the entry to a TimerSpawn that ProcessTimer ticks each frame.
        if (kEnemyInfo.m_WaitTime == 0.0f)
            CreateEnemy(kEnemyInfo.m_x, kEnemyInfo.m_y, kEnemyInfo);
        else
            m_TimerList.Add(new TimerSpawn(new TimerSpawn.callFunc(this.CreateEnemy), kEnemyInfo.m_WaitTime, true, Common.SPAWN_TYPE_RANDOM, Common.SPAWN_TYPE_RANDOM, kEnemyInfo));
    }

    //根据编号取得出生坐标
    private Vector3 GetEnemyPos(int kx, int ky, ENEMY_TYPE kEnemyType)
    {
        // Refill the bag once every column has been used.
        if (m_PosIndex.Count == 0 ){
            for (int i = 0; i < Common.ENEMY_POS_X.Length; i++) {
                m_PosIndex.Add(i);
            }
        }

        //计算出现在横坐标哪个位置
        float _EnemyPosX = 0;
        float _EnemyPosY = 0;
        // A fixed kx indexes ENEMY_POS_X directly. SPAWN_TYPE_RANDOM draws a column from the bag
        // and removes it, so with three columns the picks might be 2, 0, 1 before the bag refills.
        if (kx != Common.SPAWN_TYPE_RANDOM)
        {
            _EnemyPosX = Common.ENEMY_POS_X[kx];
        }
        else
        {//位置随机选择
            int index = m_PosIndex[UnityEngine.Random.Range(0, m_PosIndex.Count)];
            _EnemyPosX = Common.ENEMY_POS_X[index];
            m_PosIndex.Remove(index);
        }
        //计算出现在纵坐标哪个位置
        if (ky != Common.SPAWN_TYPE_RANDOM)
        {
            _EnemyPosY = Common.ENEMY_POS_Y[ky];
        }

        // A random ky leaves y at 0; z is always 0.
        return new Vector3(_EnemyPosX, _EnemyPosY, 0);
    }

    //刷一波怪物
    private bool CreateEnemyWave()
    {
        // Returns false without touching any counter when play has stopped, the wave index is past
        // the data, or the entry is null, so the caller keeps its timer and retries next frame.
        if (GameRunningData.m_pInstance.m_GameState != GAME_STATES.STATE_PLAYING)
        {//游戏结束啦！
            Debug.Log("游戏结束状态");
            return false;
        }

        if (m_nCurrentSpawnCounter >= m_LevelLogicInfo.m_SpawnInfo.Length )
        {
            Debug.LogError("m_CurrentSpawnCounter >= m_LevelLogicInfo.m_SpawnInfo.Length in create enemy");
            return false;
        }

        SpawnInfo spawnInfo = m_LevelLogicInfo.m_SpawnInfo[m_nCurrentSpawnCounter];
        if (spawnInfo == null)
        {
            Debug.LogError("m_LevelLogicInfo.m_SpawnInfo is null: m_CurrentSpawnCounter = " + m_nCurrentSpawnCounter);
            return false;
        }

        // The last wave waits until the field is empty. The first time through, it fires
        // delegate_showLastWave if subscribed, blocks spawning through
        // LastWaveReset.canCreateLastWave and switches to the level's last-wave interval. The wave
        // spawns only on a later call once canCreateLastWave is true again.
        if (spawnInfo.m_WaveType == WAVE_TYPE.WAVE_LAST)
        {//最后一波：场上还有怪且尚未创建这波怪时等待
            if (m_EnemyAlive.Count != 0 && !LastWaveReset.isLastWaveCreated)
            { 
                return false;
            }

            if (delegate_showLastWave != null && !LastWaveReset.isLastWaveCreated)
            {
                LastWaveReset.canCreateLastWave = false;
                delegate_showLastWave.Invoke();
                LastWaveReset.isLastWaveCreated = true;
                //按关卡设置最后一波怪物的刷新频率
                SetLastWaveEnemyFrequency();
            }

            //提示面板没关闭，最后一波怪不会被刷出
            if (LastWaveReset.canCreateLastWave == false)
            {
                return false;
            }
        }

        // Restart the per-wave created count that ProcessEnemySpawn compares with this wave's
        // m_EnemyCount.
        m_nCurrentWaveCreatedEnemyCount = 0;

        bool canSpecialSkillRelease = CanReleaseSkill();
        int replaceIndex = -1;
        if (canSpecialSkillRelease)
        {
            replaceIndex = GetReplaceIndex(spawnInfo);
        }

        // With a usable buff, only the entry at replaceIndex spawns from a copy whose type is
        // swapped to the buff's zombie, and the buff is marked used; the SpawnInfo itself stays
        // unchanged for later loops. The prisoner also gets cross movement for both move types.
        if (canSpecialSkillRelease && replaceIndex != -1)
        {
            for (int i = 0; i < spawnInfo.m_EnemyCount; i++) {
                if (i == replaceIndex)
                {
                    EnemyInfo tempInfo = new EnemyInfo();//temporarily containing sparkle zombie info except zombie type
                    tempInfo.CopyEnemy(spawnInfo.m_EnemyInfo[replaceIndex]);

                    BUFF_TYPE buffType = GameRunningData.m_pInstance.m_CurrentBuffType;

                    switch (buffType)
                    {
                        case BUFF_TYPE.BUFF_PRISONER:
                            tempInfo.m_EnemyType = ENEMY_TYPE.ENEMY_ZOMBIE_PRISONER;
                            GameRunningData.m_pInstance.m_isBuffUsed[(int)BUFF_TYPE.BUFF_PRISONER] = true;
                            tempInfo.m_MoveType = MOVE_TYPE.MOVE_CROSS;
                            tempInfo.m_MoveType2 = MOVE_TYPE.MOVE_CROSS;
                            break;
                        case BUFF_TYPE.BUFF_CANDY:
                            tempInfo.m_EnemyType = ENEMY_TYPE.ENEMY_ZOMBIE_CANDY;
                            GameRunningData.m_pInstance.m_isBuffUsed[(int)BUFF_TYPE.BUFF_CANDY] = true;
                            break;
                        case BUFF_TYPE.BUFF_GEM:
                            tempInfo.m_EnemyType = ENEMY_TYPE.ENEMY_ZOMBIE_GEM;
                            GameRunningData.m_pInstance.m_isBuffUsed[(int)BUFF_TYPE.BUFF_GEM] = true;
                            break;
                    }                    
                    CreateEnemyAfterWait(tempInfo);
                }
                else
                {
                    CreateEnemyAfterWait(spawnInfo.m_EnemyInfo[i]);
                }
            }
        }
        else
        {
            for (int i = 0; i < spawnInfo.m_EnemyCount; i++)
            {
                CreateEnemyAfterWait(spawnInfo.m_EnemyInfo[i]);
            }
        }
        
        // Advance only after the whole wave was issued; LevelManager receives the number of waves
        // spawned so far.
        m_nCurrentSpawnCounter++;

        LevelManager.m_pInstance.m_nCurrentWave = m_nCurrentSpawnCounter;
        return true;
    }

    /// <summary>
    /// 是否可以发动技能
    /// 如果被祭祀过将config随机数再random一次
    /// </summary>
    /// <returns></returns>
    private bool CanReleaseSkill()
    {
        // A buff whose m_isBuffUsed entry is false always fires. After that, each wave rolls
        // against Common.BUFF_UPGRADE_PROPERTY_ADDED for the buff's current level; for example, a
        // rate of 0.3 passes a roll of 0.25 but not 0.4.
        BUFF_TYPE buffType = GameRunningData.m_pInstance.m_CurrentBuffType;
        if (buffType == BUFF_TYPE.BUFF_NONE)
        {
            return false;
        }

        if (!GameRunningData.m_pInstance.m_isBuffUsed[(int)buffType])
        {
            return true;
        }

        // Reseeds Unity's shared generator from a new GUID hash before rolling.
        UnityEngine.Random.seed = System.Guid.NewGuid().GetHashCode();
        float randomRate = UnityEngine.Random.Range(0f, 1f);
        float successRate = Common.BUFF_UPGRADE_PROPERTY_ADDED[(int)buffType, GameRunningData.m_pInstance.m_CurrentBuffLevels[(int)buffType]];

        if (randomRate <= successRate)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 替换僵尸技能
    /// 随机选择一只僵尸，如果该僵尸可以被替换为3种可选僵尸之一，则替换，否则判断下一只
    /// -1表示不可替换
    /// </summary>
    /// <param name="spawnInfo"></param>
    /// <returns></returns>
    private int GetReplaceIndex(SpawnInfo spawnInfo)
    {
        // Tries one random index first; if that type cannot be swapped, it scans the rest from
        // index 0. For example, with four enemies and a first pick of 2, it then checks 0, 1 and
        // 3; -1 means none qualifies.
        int count = spawnInfo.m_EnemyCount;
        UnityEngine.Random.seed = System.Guid.NewGuid().GetHashCode();
        int replaceIndex = UnityEngine.Random.Range(0, count);
        bool canReplaceThisEnemyType = CanThisEnemyTypeBeReplaced(spawnInfo.m_EnemyInfo[replaceIndex].m_EnemyType);
        if (canReplaceThisEnemyType)
        {
            return replaceIndex;
        }
        else
        {
            for (int i = 0; i < count; i++)
            {
                if (i == replaceIndex) continue;

                canReplaceThisEnemyType = CanThisEnemyTypeBeReplaced(spawnInfo.m_EnemyInfo[i].m_EnemyType);
                if (canReplaceThisEnemyType)
                {
                    return i;
                }
            }
        }
        return -1;
    }

    /// <summary>
    /// 最后一波怪物和队列僵尸不能被替换(queue)
    /// 普通关卡的新僵尸类型应与本关一致
    /// survivalmode的新僵尸类型应与选择的僵尸类型一致
    /// 满足上述要求，则可被替换
    /// </summary>
    /// <param name="enemyType"></param>
    /// <returns></returns>
    private bool CanThisEnemyTypeBeReplaced(ENEMY_TYPE enemyType)
    {
        // Queue and butcher enemies are never swapped. In survival every other type may be. In a
        // normal level every other type may be, unless it equals the new enemy type recorded for
        // the level in NewEnemy_Level, which is kept.
        if (enemyType == ENEMY_TYPE.ENEMY_QUEUE 
            || enemyType == ENEMY_TYPE.ENEMY_ZOMBIE_BUTCHER)
        {
            return false;
        }

        if (GameRunningData.m_pInstance.m_bIsSurvivalMode)
        {
            return true;
        }

        if (!GameRunningData.m_pInstance.NewEnemy_Level.ContainsKey(GameRunningData.m_pInstance.m_nCurrentSelectLevel))
        {
            //普通关卡如果没有配置新僵尸的话，任何（除queue） 都可以被替换
            return true;
        }

        if (GameRunningData.m_pInstance.NewEnemy_Level[GameRunningData.m_pInstance.m_nCurrentSelectLevel] == enemyType)
        {
            return false;
        }

        return true;
    }

    //生成怪物逻辑
    public void ProcessEnemySpawn()
    {
        // Called every frame from Update; it waits for level data and the playing state, then
        // decides whether to spawn the next wave or declare a win.
        if (m_LevelLogicInfo == null)
        {
            return;
        }

        if (LevelManager.m_pInstance.m_GameState != GAME_STATES.STATE_PLAYING)
        {//游戏结束啦！
            return;
        }

        m_TimeCount += Time.deltaTime;

        //如果有特殊道具在场上，僵尸延迟刷出时间加长
        if (ItemStore.GetInstance().IsThereLeftShiningItem())
        {
            // While ItemStore reports a shining item left, the first wave waits 2 s instead of 0.5
            // s.
            if (m_nCurrentSpawnCounter == 0 && m_TimeCount < 2.0f)
            {//没到刷第一波时间
                return;
            }
        }        
        else if (m_nCurrentSpawnCounter == 0 && m_TimeCount < 0.5f)
        {//没到刷第一波时间
            return;
        }

        if (!GameRunningData.m_pInstance.m_bIsSurvivalMode)
        { 
            // && binds tighter than ||, so this reads: first wave, or interval passed with waves
            // left, or field cleared with the previous wave fully created and waves left. The
            // first clause also keeps the m_nCurrentSpawnCounter - 1 index from reaching -1.
            if (m_nCurrentSpawnCounter == 0 || m_TimeCount > m_EnemyFrequency && m_nCurrentSpawnCounter < m_LevelLogicInfo.m_EnemySpawnNum
                ||(m_EnemyAlive.Count == 0 && m_nCurrentWaveCreatedEnemyCount == m_LevelLogicInfo.m_SpawnInfo[m_nCurrentSpawnCounter - 1].m_EnemyCount && m_nCurrentSpawnCounter < m_LevelLogicInfo.m_EnemySpawnNum))
            {//刷新下一波，不是Survivor
                // A false return, such as a last wave held by its prompt, leaves m_TimeCount
                // running, so the check repeats next frame.
                if (CreateEnemyWave()) {
                    m_TimeCount = 0;
                    if (enemyProgressBar != null)
                    {
                        StartCoroutine(UpdateProgressBar());
                    }
                }
            }
            else if (m_nCurrentSpawnCounter == m_LevelLogicInfo.m_EnemySpawnNum && m_EnemyAlive.Count == 0 && m_TimerList.Count == 0 && !GameRunningData.m_pInstance.m_bIsSurvivalMode && m_bIsWin == false)
            {//胜利逻辑，非Survivor模式胜利
                // Reached only once all waves were spawned, no enemy is alive and no delayed spawn
                // is pending; a lost game never turns into a win.
                if (GameRunningData.m_pInstance.m_GameState == GAME_STATES.STATE_LOSE)
                {//不可能再胜利啦！
                    return;
                }

                LevelManager.m_pInstance.ChangeState(GAME_STATES.STATE_WIN);
                m_bIsWin = true;
                return;
            }
        }
        else if (GameRunningData.m_pInstance.m_bIsSurvivalMode)
        {//Survivor模式
            //用m_EnemySpeedAddedRate控制怪物的移动速度
            if (m_nCurrentSpawnCounter == 0 || m_TimeCount > m_EnemyFrequency 
            || (m_EnemyAlive.Count == 0 && m_nCurrentWaveCreatedEnemyCount == m_LevelLogicInfo.m_SpawnInfo[m_nCurrentSpawnCounter - 1].m_EnemyCount && m_nCurrentSpawnCounter < m_LevelLogicInfo.m_EnemySpawnNum))
            {//刷新下一波
                // Unlike normal mode, an expired interval spawns with no waves-left check, and
                // there is no win branch.
                if (CreateEnemyWave())
                {
                    m_TimeCount = 0;
                    // The displayed number keeps rising across loops, unlike
                    // m_nCurrentSpawnCounter.
                    m_nCurrentSpawnCounterShownInSurive++;
                    RefreshSurvivalLevelInfo(m_nCurrentSpawnCounterShownInSurive);
                    // On reaching SURVIVAL_WAVES the index jumps back to 80, so the waves from
                    // index 80 up replay. Each pass makes the interval 0.5 s shorter and
                    // m_EnemySpeedAddedRate 0.5 higher.
                    if (m_nCurrentSpawnCounter >= LevelStaticData.SURVIVAL_WAVES)
                    {
                        //最后一波是第100波
                        m_nCurrentSpawnCounter = 80;
                        m_EnemyFrequency -= 0.5f;
                        m_EnemySpeedAddedRate += 0.5f;
                    }
                }
            }
        }
    }

    /// <summary>
    /// 按关卡设置最后一波怪物的刷新频率
    /// </summary>
    private void SetLastWaveEnemyFrequency()
    {
        // Levels 1 to 20 use 4 s and 21 to 45 use 3.5 s (level 20 already matches the first test).
        // Level 46 uses 0.5 s, and any other number, including 0 or below, uses 3 s.
        int currentSelectLevel = GameRunningData.m_pInstance.m_nCurrentSelectLevel;
        if (currentSelectLevel >= 1 && currentSelectLevel <= 20)
        {
            //1级
            m_EnemyFrequency = 4f;
        }
        else if (currentSelectLevel >= 20 && currentSelectLevel <= 45) 
        {
            //2级
            m_EnemyFrequency = 3.5f;
        }
        else if (currentSelectLevel == 46)
        {
            //2级
            m_EnemyFrequency = 0.5f;
        }
        else
        {
            //3级
            m_EnemyFrequency = 3f;
        }

    }

    IEnumerator UpdateProgressBar()
    {
        // Animates the bar down toward 1 - waves/(normal waves + 1); for example, 3 waves of 9
        // normal gives 1 - 3/10 = 0.7. After a 0.8 s pause it drops 0.01 per step and waits 0.03 s
        // every fifth step, so it may end up to 0.01 below the target.
        int _normalListCount = m_LevelLogicInfo.GetNormalListCount();
        float _targetValue = Mathf.Max(0, 1f - ((float)m_nCurrentSpawnCounter) / (_normalListCount + 1));
        int _Count = 0;

        yield return new WaitForSeconds(0.8f);

        while (enemyProgressBar.value > _targetValue)
        {
            _Count++;
            enemyProgressBar.value -= 0.01f;
            if (_Count % 5 == 0)
            {
                yield return new WaitForSeconds(0.03f);
            }

        }
    }
    /// <summary>
    /// Forwards to delegate_showLevelInfo only when something is subscribed.
    /// </summary>
    private void RefreshSurvivalLevelInfo(int kLevelID)
    {
        if (delegate_showLevelInfo != null) { 
            delegate_showLevelInfo.Invoke(kLevelID);
        }
    }


    /// <summary>
    /// Moves a live enemy to the dead pool and parks it at Common.DEAD_ENEMY_POS without
    /// deactivating it; an object not in m_EnemyAlive is ignored and not pooled.
    /// </summary>
    public void RemoveEnemy(GameObject kEnemy)
    {
        for (int i = 0; i < m_EnemyAlive.Count; i++)
        {
            if (kEnemy == m_EnemyAlive[i])
            {
                m_EnemyAlive.Remove(m_EnemyAlive[i]);
                m_EnemyDeadPool.Add(kEnemy);
                kEnemy.transform.position = Common.DEAD_ENEMY_POS;
            }
        }
    }
    /// <summary>
    /// 提前创建好部分enemy放到对象池
    /// </summary>
    private void InitDeadPool()
    {
        // Pre-builds 15 each of four common types, 10 each of four more, and one each of the
        // candy, gem and prisoner buff zombies. That makes 103 objects in all, inactive and parked
        // at the dead-enemy position so GetEnemyFromPool can reuse them.
        MyDebug.Log("InitDeadPool");
        for (int i = 0; i < 15; i++)
        {
            GameObject enemyZombieGirl = Instantiate(m_EnemyData[(int)ENEMY_TYPE.ENEMY_ZOMBIE_GIRL], Common.DEAD_ENEMY_POS, Quaternion.identity) as GameObject;
            m_EnemyDeadPool.Add(enemyZombieGirl);
            enemyZombieGirl.SetActive(false);
            enemyZombieGirl.name = "Zombie_Girl";

            GameObject enemyZombieMiner = Instantiate(m_EnemyData[(int)ENEMY_TYPE.ENEMY_ZOMBIE_MINER], Common.DEAD_ENEMY_POS, Quaternion.identity) as GameObject;
            m_EnemyDeadPool.Add(enemyZombieMiner);
            enemyZombieMiner.SetActive(false);
            enemyZombieMiner.name = "Zombie_Miner";

            GameObject enemyZombiePumPkin = Instantiate(m_EnemyData[(int)ENEMY_TYPE.ENEMY_PUMPKINMAN], Common.DEAD_ENEMY_POS, Quaternion.identity) as GameObject;
            m_EnemyDeadPool.Add(enemyZombiePumPkin);
            enemyZombiePumPkin.SetActive(false);
            enemyZombiePumPkin.name = "Zombie_Pumpkin";

            GameObject enemyZombieDog = Instantiate(m_EnemyData[(int)ENEMY_TYPE.ENEMY_ZOMBIE_DOG], Common.DEAD_ENEMY_POS, Quaternion.identity) as GameObject;
            m_EnemyDeadPool.Add(enemyZombieDog);
            enemyZombieDog.SetActive(false);
            enemyZombieDog.name = "Zombie_Dog";
        }

        for (int i = 0; i < 10; i++)
        {
            GameObject enemyFireBall = Instantiate(m_EnemyData[(int)ENEMY_TYPE.FIRE_BALL], Common.DEAD_ENEMY_POS, Quaternion.identity) as GameObject;
            m_EnemyDeadPool.Add(enemyFireBall);
            enemyFireBall.SetActive(false);
            enemyFireBall.name = "FireBall";

            GameObject enemyGhost = Instantiate(m_EnemyData[(int)ENEMY_TYPE.ENEMY_ZOMBIE_GHOST], Common.DEAD_ENEMY_POS, Quaternion.identity) as GameObject;
            m_EnemyDeadPool.Add(enemyGhost);
            enemyGhost.SetActive(false);
            enemyGhost.name = "EnemyGhost";

            GameObject enemySBrother = Instantiate(m_EnemyData[(int)ENEMY_TYPE.ENEMY_ZOMBIE_SPRINGBROTHER], Common.DEAD_ENEMY_POS, Quaternion.identity) as GameObject;
            m_EnemyDeadPool.Add(enemySBrother);
            enemySBrother.SetActive(false);
            enemySBrother.name = "EnemySBrother";

            GameObject zombieQueen = Instantiate(m_EnemyData[(int)ENEMY_TYPE.ENEMY_QUEUE], Common.DEAD_ENEMY_POS, Quaternion.identity) as GameObject;
            m_EnemyDeadPool.Add(zombieQueen);
            zombieQueen.SetActive(false);
            zombieQueen.name = "Queen";
        }

        GameObject zombieCandy = Instantiate(m_EnemyData[(int)ENEMY_TYPE.ENEMY_ZOMBIE_CANDY], Common.DEAD_ENEMY_POS, Quaternion.identity) as GameObject;
        m_EnemyDeadPool.Add(zombieCandy);
        zombieCandy.SetActive(false);
        zombieCandy.name = "EnemyCandy";

        GameObject zombieGem = Instantiate(m_EnemyData[(int)ENEMY_TYPE.ENEMY_ZOMBIE_GEM], Common.DEAD_ENEMY_POS, Quaternion.identity) as GameObject;
        m_EnemyDeadPool.Add(zombieGem);
        zombieGem.SetActive(false);
        zombieGem.name = "EnemyGem";

        GameObject zombiePrisoner = Instantiate(m_EnemyData[(int)ENEMY_TYPE.ENEMY_ZOMBIE_PRISONER], Common.DEAD_ENEMY_POS, Quaternion.identity) as GameObject;
        m_EnemyDeadPool.Add(zombiePrisoner);
        zombiePrisoner.SetActive(false);
        zombiePrisoner.name = "Zombie_Prisoner";

    }

    public void Awake()
    {
        // The lists are created here because ResetLogic, ProcessEnemySpawn and ProcessTimer use
        // them, so Awake must run before InitScript.
        m_pInstance = this;

        m_EnemyAlive = new List<GameObject>();

        m_EnemyDeadPool = new List<GameObject>();

        m_TimerList = new List<TimerSpawn>();

        m_PosIndex = new List<int>();
    }


    /// <summary>
    ///             关卡变化时从新开始逻辑
    /// </summary>
    public void InitScript()
    {
        MyDebug.Log("EnemyManager InitScript");

        // Reset runs first so the old level's enemies and timers are gone before the new data is
        // read.
        ResetLogic();

        m_LevelLogicInfo = LevelManager.m_pInstance.GetLevelLogicInfo();

        // Spreads the level time evenly over its waves; for example, 120 over 20 waves gives 6 s.
        // This holds until the last wave or a survival loop changes it.
        m_EnemyFrequency = m_LevelLogicInfo.m_TotalTime / m_LevelLogicInfo.m_EnemySpawnNum;
        m_EnemySpeedAddedRate = 1.0f;
    }

    public void ResetLogic()
    {
        m_nCurrentSpawnCounter = 0;
        m_nCurrentWaveCreatedEnemyCount = 0;
        m_nCurrentSpawnCounterShownInSurive = 0;
        m_bIsWin = false;
        m_TimeCount = 0;
        // Destroys every tracked enemy, live or pooled, then clears all lists and the column bag
        // and builds a fresh pool; m_EnemyFrequency and m_EnemySpeedAddedRate are left to
        // InitScript.
        for (int i = 0; i < m_EnemyAlive.Count; i++)
        {
            Destroy(m_EnemyAlive[i]);
        }
        for (int i = 0; i < m_EnemyDeadPool.Count; i++)
        {
            Destroy(m_EnemyDeadPool[i]);
        }
        m_EnemyAlive.Clear();
        m_EnemyDeadPool.Clear();
        m_TimerList.Clear();
        m_PosIndex.Clear();

        InitDeadPool();

    }

    // Use this for initialization
    void Start()
    {
 
    }

    // Update is called once per frame
    void Update()
    {
        // Spawning runs before timers, so a delayed spawn queued this frame gets its first tick in
        // the same frame.
        ProcessEnemySpawn();

        ProcessTimer();

    }

    void ProcessTimer()
    {
        for (int i = 0; i < m_TimerList.Count; i++)
        {
            //通知
            m_TimerList[i].UpdateTimer();

            //移除失效的
            if (m_TimerList[i].IsEnable() == false)
            {
                // Step back so the entry that shifted into slot i is not skipped.
                m_TimerList.RemoveAt(i);
                i--;
            }
        }
    }
}
