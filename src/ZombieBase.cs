/*
 * Base enemy behaviour that the state objects call back into. Init picks the fence and a movement
 * strategy and starts the move state. The subclasses shown forward each frame's ProcessLogic to
 * m_pState, and ProcessLogicWithMove bundles the per-frame movement and transition checks.
 * ChangeState replaces the state object, and messages arriving through MSG_ENEMY_BEHAVIOUR go to
 * the current state. Animation events route attack and skill moments back in through
 * OnAnimEventTrigger, and subclasses customise behaviour by overriding the virtual hooks such as
 * BeAttack, Die, Largen and HandleLayer.
 */
using UnityEngine;


public class ZombieBase : SceneObject 
{
    const float m_fOringinSpeed = -0.4f;
    public ENEMY_TYPE m_EnemyType;
    public MOVE_TYPE m_MoveType;
    public MOVE_TYPE m_MoveType2;
    /// <summary>
    /// Seconds of accumulated MoveToChangeMoveMethod time before the one-time switch to
    /// m_MoveType2; InitEnemyMove sets it from the spawn info.
    /// </summary>
    public float m_WaitChangeSpeedTime;
    float m_CurrentWaitTime;
    /// <summary>
    /// True once MoveToChangeMoveMethod has switched to m_MoveType2; InitEnemyMove clears it so the
    /// switch can happen again.
    /// </summary>
    bool m_bIsChanged;
    public ENEMY_STATE m_EnemyState;
    /// <summary>
    /// Current state object; ChangeState does nothing while this is null, so InitEnemyState must
    /// have run before any transition.
    /// </summary>
    public EnemyStateBase m_pState;
    /// <summary>
    /// Vertical span from farthest to nearest row, the divisor Largen uses to map a y position to a
    /// 0 to 1 ratio.
    /// </summary>
    protected float m_fDistance;
    protected float m_fScaleRange;
    /// <summary>
    /// Speed handed to a move strategy when SetEnemyMoveStrategy builds it; a later change reaches
    /// movement only after the strategy is rebuilt.
    /// </summary>
    protected float m_fMoveSpeed;
    /// <summary>
    /// Fence that was current at Init; AttackTrigger sends the damage message to this object.
    /// </summary>
    protected GameObject m_fence;

    /// <summary>
    /// Direction copied from the last fly message in BeBombed.
    /// </summary>
    public Vector3 m_FlyDirection;

    public ContextMove m_MoveStrategy;

    /// <summary>
    /// AttackTrigger clears it when the blow lands; in the attack state a hit only counts while it
    /// is true.
    /// </summary>
    public bool m_bCanBeAttack = true;

    protected void SetCanBeAttack(bool kCanBeAttack)
    {
        m_bCanBeAttack = kCanBeAttack;
    }

    #region Override base class

    protected override void Init()
    {
        // EnemyInfoInit runs first, so subclass setup such as m_EnemyType is in place before the
        // state machine starts.
        EnemyInfoInit();

        m_fence = FenceMgr.m_pInstance.m_CurrentFenceObj;
        m_MoveStrategy = new ContextMove();
        // The strategy is built with whatever m_fMoveSpeed holds now, so for InitEnemyMove's speed
        // to reach this first strategy it has to have run before Init.
        SetEnemyMoveStrategy(m_MoveType);
        InitEnemyState();

        // Both spans are filled only here, and Largen relies on them.
        m_fDistance = Common.FAREST_POS_Y - Common.NEAREST_POS_Y;
        m_fScaleRange = Common.FINAL_SCALE - Common.ORIGIN_SCALE;
    }

    protected virtual void InitEnemyState()
    {
        m_pState = new EnemyStateMove();
        m_pState.BeginState(gameObject);
    }

    protected virtual void EnemyInfoInit()
    { }

    public virtual void AttackSound()
    {
        SoundController.m_pInstance.PlaySoundByName("BLOOD&Explosion_Charging");
    }

    protected virtual void Lightning() { }

    public virtual void RemoveEnemy()
    {
        // The manager is told first, then the state machine is switched to the none state.
        EnemyManager.m_pInstance.RemoveEnemy(gameObject);
        ChangeState(ENEMY_STATE.STATE_NONE);
    }

    public virtual void GetBackResource()
    {
        RemoveEnemy();
    }

    public virtual void BeAttackedByFence()
    {
        BeAttack();
    }

    public virtual void BeAttack()
    {
        ChangeState(ENEMY_STATE.STATE_DEAD);
    }

    public virtual void BombAttack()
    {
        ChangeState(ENEMY_STATE.STATE_DEAD);
    }

    protected virtual void Move()
    { }

    protected virtual void Skill()
    { }

    protected virtual void SkillOver()
    { }

    /// <summary>
    /// Each listed state ends the old state, creates a fresh state object and begins it on this
    /// enemy, so per-state timers restart from zero on every entry. An unlisted value leaves the
    /// current state running without calling EndState, and a null m_pState makes the whole call a
    /// no-op.
    /// </summary>
    public virtual void ChangeState(ENEMY_STATE kNewState)
    {
        if (m_pState == null)
            return;
 
        switch (kNewState)
        {
            case ENEMY_STATE.STATE_BEATTACK:
                m_pState.EndState();
                m_pState = new EnemyStateBeAttack();
                m_pState.BeginState(gameObject);
                break;
            case ENEMY_STATE.STATE_MOVE:
                m_pState.EndState();
                m_pState = new EnemyStateMove();
                m_pState.BeginState(gameObject);
                break;
            case ENEMY_STATE.STATE_DEAD:
                m_pState.EndState();
                m_pState = new EnemyStateDead();
                m_pState.BeginState(gameObject);
                break;
            case ENEMY_STATE.STATE_ATTACK:
                m_pState.EndState();
                m_pState = new EnemyStateAttack();
                m_pState.BeginState(gameObject);
                break;
            case ENEMY_STATE.STATE_MOVE_LEFT:
                m_pState.EndState();
                m_pState = new EnemyStateMoveLeft();
                m_pState.BeginState(gameObject);
                break;
            case ENEMY_STATE.STATE_MOVE_RIGHT:
                m_pState.EndState();
                m_pState = new EnemyStateMoveRight();
                m_pState.BeginState(gameObject);
                break;
            case ENEMY_STATE.STATE_SKILL:
                m_pState.EndState();
                m_pState = new EnemyStateSkill();
                m_pState.BeginState(gameObject);
                break;
            case ENEMY_STATE.STATE_FENCE_HITBACK:
                m_pState.EndState();
                m_pState = new EnemyStateFenceHitBack();
                m_pState.BeginState(gameObject);
                break;
            case ENEMY_STATE.STATE_FENCE_HITDEAD:
                m_pState.EndState();
                m_pState = new EnemyStateFenceHitDead();
                m_pState.BeginState(gameObject);
                break;
            case ENEMY_STATE.STATE_NONE:
                m_pState.EndState();
                m_pState = new EnemyStateNone();
                m_pState.BeginState(gameObject);
                break;
            case ENEMY_STATE.STATE_FLY:
                m_pState.EndState();
                m_pState = new EnemyStateFly();
                m_pState.BeginState(gameObject);
                break;
            case ENEMY_STATE.STATE_LIGHTNING:
                m_pState.EndState();
                m_pState = new EnemyStateLightning();
                m_pState.BeginState(gameObject);
                break;
        }
    }
    protected virtual void MSG_REBORN(MOVE_TYPE kMoveType)
    {
        // Runs only when an animator exists. It reapplies the given movement type, re-enters the
        // move state, clears any rotation and makes the enemy hittable again.
        if (m_animator != null)
        {
            MyDebug.Log("Reborn");
            SetEnemyMoveStrategy(kMoveType);
            ChangeState(ENEMY_STATE.STATE_MOVE);

            transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
            SetCanBeAttack(true);
        }
    }

    /// <summary>
    /// Copies the spawn settings and then applies the speed modifiers in order. For example, a
    /// speed of 3 with the slow-down item becomes about 2.0, and in survival mode with a rate of
    /// 1.5 it then becomes about 3.0.
    /// </summary>
    public virtual void InitEnemyMove(EnemyInfo kEnemyInfo)
    {
        m_MoveType = kEnemyInfo.m_MoveType;
        m_fMoveSpeed = kEnemyInfo.m_MoveSpeed;
        m_MoveType2 = kEnemyInfo.m_MoveType2;
        m_WaitChangeSpeedTime = kEnemyInfo.m_WaitChangeSpeedTime;
        // Clearing the flag lets MoveToChangeMoveMethod switch strategies once more for this
        // spawn.
        m_bIsChanged = false;

        //是否被减速道具影响了速度
        if (GameRunningData.m_pInstance.m_bIsUsingSlowDownItem)
        {
            m_fMoveSpeed *= 0.6667f;
        }

        //是否生存模式，是否加速已经发生
        if (GameRunningData.m_pInstance.m_bIsSurvivalMode
            && EnemyManager.m_pInstance.m_EnemySpeedAddedRate != 1.0f)
        {
            m_fMoveSpeed *= EnemyManager.m_pInstance.m_EnemySpeedAddedRate;
        }
    }

    /// <summary>
    /// m_MoveType and the strategy change only for the three handled types. Any other value keeps
    /// both as they were, yet SetAnimAfterMoveStrategy still runs.
    /// </summary>
    protected virtual void SetEnemyMoveStrategy(MOVE_TYPE kMoveType)
    {
        if (m_MoveStrategy == null)
        {
            m_MoveStrategy = new ContextMove();
        }

        switch (kMoveType)
        {
            case MOVE_TYPE.MOVE_LINE:
                m_MoveType = MOVE_TYPE.MOVE_LINE;
                m_MoveStrategy.SetMoveStrategy(new StraightStratrgy(m_fMoveSpeed));
                break;
            case MOVE_TYPE.MOVE_CROSS:
                m_MoveType = MOVE_TYPE.MOVE_CROSS;
                m_MoveStrategy.SetMoveStrategy(new TestStrategy(m_fMoveSpeed));
                break;
            case MOVE_TYPE.MOVE_CONFUSION:
                m_MoveType = MOVE_TYPE.MOVE_CONFUSION;
                m_MoveStrategy.SetMoveStrategy(new ConfusionStratrgy(m_fMoveSpeed));
                break;
        }

        SetAnimAfterMoveStrategy();
    }

    protected virtual void SetAnimAfterMoveStrategy()
    { }
    #endregion

    #region Message
    /// <summary>
    /// Every enemy message goes to the current state, which decides whether and how to react.
    /// </summary>
    protected override void MSG_ENEMY_BEHAVIOUR(MessageBase msg)
    {
        m_pState.ProcessMessage(msg);
    }
    #endregion

    #region Move

    #region 基本运动
    /// <summary>
    /// Scale grows linearly from the far row to the near row: fratio is 0 at FAREST_POS_Y and 1 at
    /// NEAREST_POS_Y, so an enemy halfway gets ORIGIN_SCALE plus half the scale range. Outside that
    /// open range the last scale is kept.
    /// </summary>
    public virtual void Largen()
    {
        float fEnemyPosY = transform.position.y;
        if (fEnemyPosY >= Common.FAREST_POS_Y || fEnemyPosY <= Common.NEAREST_POS_Y)
            return;

        float fratio = (Common.FAREST_POS_Y - gameObject.transform.position.y) / m_fDistance;
        // The butcher starts from 0.8 instead of ORIGIN_SCALE but grows over the same range.
        if (m_EnemyType != ENEMY_TYPE.ENEMY_ZOMBIE_BUTCHER)
        {
            float fScale = Common.ORIGIN_SCALE + fratio * m_fScaleRange;

            transform.localScale = new Vector3(fScale, fScale, 1.0f);
        }
        else
        {
            float fScale = 0.8f + fratio * m_fScaleRange;

            transform.localScale = new Vector3(fScale, fScale, 1.0f);
        }
    }

    /// <summary>
    /// Turns height into depth with z = y * 10000, so y 1.2 gives z 12000 and y -3 gives z -30000,
    /// and enemies higher on screen always sit at larger z. Subclasses shift this by a constant to
    /// sort their type differently at equal height.
    /// </summary>
    public virtual void HandleLayer()
    {
        float fLayer = gameObject.transform.position.y * 10000f;
        transform.position = new Vector3(transform.position.x, transform.position.y, fLayer); 
    }
    #region 攻击
    /// <summary>
    /// Reads the damage table with one column per ten levels: levels 1 to 10 use column 0, 11 to 20
    /// use column 1, and level 91 and above are capped at column 9. Level 0 also lands on column 0
    /// because (0 - 1) / 10 truncates to 0.
    /// </summary>
    protected int GetEnemyAttack(ENEMY_TYPE kEnemyType, int kLevelId)
    {
        int rateId = (kLevelId - 1) / 10;
        int maxId = 9;
        if (rateId > maxId)
            rateId = maxId;
        return Common.ZOMBIE_ATTACK[(int)kEnemyType, rateId];
        
    }
	/// <summary>
	/// Called for the AttackTrigger animation event. It makes the enemy unhittable, looks up the
	/// damage, plays the attack sound and sends the damage to the fence's ProcessState.
	/// </summary>
	protected virtual void AttackTrigger()
	{
        MyDebug.Log("AttackTrigger");
        SetCanBeAttack(false);
        int nAttack = 0;
        //计算栅栏伤害
        if (GameRunningData.m_pInstance.m_bIsSurvivalMode)
        {
            nAttack = GetEnemyAttack(m_EnemyType, EnemyManager.m_pInstance.m_nCurrentSpawnCounterShownInSurive);
        }
        else
        {
            // Outside survival mode the level id is passed plus one, so id 10 becomes 11 and reads
            // column 1.
            nAttack = GetEnemyAttack(m_EnemyType,
                                     EnemyManager.m_pInstance.m_LevelLogicInfo.m_LevelID + 1);
        }
        
        MessageBattleInfo kInfo = new MessageBattleInfo(nAttack);
        //播放破坏音效
        SoundController.m_pInstance.PlayAttackSound();
        //让栅栏受伤
        m_fence.SendMessage("ProcessState", kInfo);
	}

    /// <summary>
    /// Ends the attack by removing the enemy; the hit flag is restored afterwards so it does not
    /// stay cleared.
    /// </summary>
    protected virtual void AttackOver()
    {
        if (m_animator != null)
        {
            Debug.Log("攻击动画播放");
            m_animator.SetBool("attacking", false);
        }
        RemoveEnemy();
        SetCanBeAttack(true);
    }
    /// <summary>
    /// Dispatches animation event names to the attack and skill hooks; any other name is ignored.
    /// </summary>
    protected virtual void OnAnimEventTrigger( string animName )
    {
        if (animName == "AttackTrigger")
        {
            AttackTrigger();
        }
        else if (animName == "AttackOver")
        {
            AttackOver();
        }
        else if (animName == "SkillTrigger")
        {
            Skill();
        }
        else if (animName == "SkillOver")
        {
            SkillOver();
        }
    }
    #endregion
    /// <summary>
    /// Casts the message to MessageBattleInfo, so a message of any other type throws
    /// InvalidCastException. The direction is stored before the fly state begins.
    /// </summary>
    public virtual void BeBombed(MessageBase kMsg)
    {
        MessageBattleInfo kBattleInfo = (MessageBattleInfo)kMsg;
        m_FlyDirection = kBattleInfo.m_FlyDirection;
        ChangeState(ENEMY_STATE.STATE_FLY);
    }

    public virtual void Die()
    {
        m_animator.SetInteger("dieType", Random.Range(1, 5));      // picks one of the die animation types 1 to 4
        SoundController.m_pInstance.PlayDeadSound();
    }


    /// <summary>
    /// Toggles this object's own BoxCollider; the butcher overrides it to toggle its stomach's
    /// collider instead.
    /// </summary>
    public virtual void SetBoxCollider(bool kIsBoxColliderEnable)
    {
        GetComponent<BoxCollider>().enabled = kIsBoxColliderEnable;
    }
    #endregion

    #region Statemachine
    /// <summary>
    /// Move-state message routing: a hit starts the be-attack state, a fly message goes to BeBombed
    /// and a bomb item goes to BombAttack. Other messages are dropped.
    /// </summary>
    public void ProcessMessageWithMove(MessageBase kMsg)
    {

        switch (kMsg.msg_Type)
        {
            case MESSAGE_TYPE.MESSAGE_BEATTACK:
                ChangeState(ENEMY_STATE.STATE_BEATTACK);
                break;
            case MESSAGE_TYPE.MESSAGE_FLY:
                BeBombed(kMsg);
                break;
            case MESSAGE_TYPE.MESSAGE_BOMBITEM:
                BombAttack();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Per-frame move logic: scale and depth first, then translation, then the transition checks.
    /// Every check runs even after an earlier one has changed state, so when several fire in the
    /// same frame the last ChangeState wins, for example attack over lightning.
    /// </summary>
    public virtual void ProcessLogicWithMove()
    {
        Largen();
        HandleLayer();
        EnemyTranslate();
       
        MoveToChangeMoveMethod();

        MoveToFenceSkill();

        MoveToBeHitByPassiveLit();
        MoveToLightning();
        MoveToAttack();
        MoveToSkill();
    }

    /// <summary>
    /// Once the enemy is below y 0, this asks LightningMgr to apply its passive skill on every
    /// call.
    /// </summary>
    public virtual void MoveToBeHitByPassiveLit()
    {
        if (transform.position.y >= 0f)
            return;
        LightningMgr.m_pInstance.PassiveSkill(this.gameObject);
    }

    #region Move
    public virtual void MoveStateBegin()
    {
        m_animator.SetBool("moving", true);
    }

    public virtual void MoveStateEnd()
    {
        m_animator.SetBool("moving", false);
    }

    public virtual void EnemyTranslate()
    {
        transform.Translate(m_MoveStrategy.GetSpeedX(transform.position, gameObject) * Time.deltaTime,
                           m_MoveStrategy.GetSpeedY(transform.position)* Time.deltaTime,
                            0);
    }

    /// <summary>
    /// While the precondition holds and the enemy is at or below y -2.9, the current fence's skill
    /// is triggered on every call, not just once.
    /// </summary>
    public virtual void MoveToFenceSkill()
    {
        if (!PreConditon_FenceSkill()) return;

        if (transform.position.y <= -2.9f)
        {
            FenceMgr.m_pInstance.m_CurrentFenceScript.FenceSkill(gameObject);
        }
    }

    /// <summary>
    /// Blocks the fence skill while lightning is active; the butcher overrides this to always allow
    /// it.
    /// </summary>
    public virtual bool PreConditon_FenceSkill()
    {
        if (LightningMgr.m_pInstance.m_bIsLightningActive)
            return false;
        return true;
    }


    /// <summary>
    /// Each call moves 10% of the remaining gap toward FENCE_HITBACK_POS_Y, so a gap of 2 becomes
    /// 1.8 and then 1.62. The enemy approaches the height without exactly reaching it.
    /// </summary>
    public virtual void FenceHitBack()
    { 
        transform.position = Vector3.Lerp(transform.position,
                                         new Vector3(transform.position.x, Common.FENCE_HITBACK_POS_Y, transform.position.z),
                                         0.1f);
    }

    /// <summary>
    /// Same 10% step per call, toward FENCE_HITBACKDEAD_POS_Y.
    /// </summary>
    public virtual void FenceHitDead()
    { 
        transform.position = Vector3.Lerp(transform.position,
                                         new Vector3(transform.position.x, Common.FENCE_HITBACKDEAD_POS_Y, transform.position.z),
                                         0.1f);
    }

    /// <summary>
    /// Attacks once the enemy is within ATTACK_DISTANCE above y -4. With a distance of 1, any y of
    /// -3 or lower triggers it.
    /// </summary>
    public virtual void MoveToAttack()
    {
        if (transform.position.y - (-4.0f) <= Common.ATTACK_DISTANCE)
        {
            ChangeState(ENEMY_STATE.STATE_ATTACK);
            Debug.Log("ChangeAttack");
        }
    }

    public virtual void MoveToSkill()
    { }

    /// <summary>
    /// Time accumulates only while this runs. After more than m_WaitChangeSpeedTime seconds the
    /// strategy switches to m_MoveType2 once and the timer resets.
    /// </summary>
    public virtual void MoveToChangeMoveMethod()
    {
        if (m_bIsChanged)
            return;

        m_CurrentWaitTime += Time.deltaTime;
        if (m_CurrentWaitTime > m_WaitChangeSpeedTime )
        {
            SetEnemyMoveStrategy(m_MoveType2);
            m_bIsChanged = true;
            m_CurrentWaitTime = 0.0f;
        }
    }

    /// <summary>
    /// Acts only during active lightning. LIGHTNING_POS_Y_MAX is indexed by the player's lightning
    /// level, and an enemy at or below that height enters the lightning state.
    /// </summary>
    public virtual void MoveToLightning()
    {
        if( !LightningMgr.m_pInstance.m_bIsLightningActive )
            return;

        int nLightningLevel = GameRunningData.m_pInstance.m_nLightningLevel;
        if( transform.position.y <= Common.LIGHTNING_POS_Y_MAX[nLightningLevel] )
        {
            ChangeState(ENEMY_STATE.STATE_LIGHTNING);
        }
    }
    
    public virtual void ChangeMoveDirection(float kDirection)
    { }


    public virtual void MoveLeftStateBegin()
    { }

    public virtual void MoveLeftStateEnd()
    { }

    public virtual void MoveRightStateBegin()
    { }

    public virtual void MoveRightStateEnd()
    { }
    #endregion


    #region Skill
    public virtual void SkillStateBegin()
    {
        m_animator.SetBool("skill", true);
    }

    public virtual void SkillStateEnd()
    {
        m_animator.SetBool("skill", false);
    }

    #region Statemachine
    public virtual void ProcessMessageWithSkill(MessageBase kMsg)
    { }

    public virtual void ProcessLogicWithSkill()
    { }
    #endregion

    #endregion




    /// <summary>
    /// Default lightning reaction plays a sound and sets the animator's shocked flag, which
    /// LightningStateEnd clears.
    /// </summary>
    public virtual void HitByLightning()
    {
        SoundController.m_pInstance.PlaySoundByName("Thunder_Touch");
        m_animator.SetBool("shocked", true);
    }

    public virtual void CalculateLightningNum()
    {
        LightningMgr.m_pInstance.LightningSkill_Small();
    }

    public virtual void LightningStateEnd()
    {
        m_animator.SetBool("shocked", false);
    }

    public virtual void GetScoreWhenLightning()
    {
        Score.m_pInstance.AddScore(m_EnemyType);
    }

    #region Statemachine
    /// <summary>
    /// Attack-state routing: a bomb item always kills, while a hit counts only while m_bCanBeAttack
    /// is true, which AttackTrigger clears when the blow lands.
    /// </summary>
    public virtual void ProcessMessageWithAttack(MessageBase kMsg)
    {
        switch (kMsg.msg_Type)
        {
            case MESSAGE_TYPE.MESSAGE_BOMBITEM:
                BombAttack();
                break;
            case MESSAGE_TYPE.MESSAGE_BEATTACK:
                if (m_bCanBeAttack)
                    BeAttack();
                break;
            default:
                break;
        }
       
    }
    #endregion

    #region Combo
    /// <summary>
    /// Adds the type's score and plays the combo effect at the enemy's position.
    /// </summary>
    public virtual void GetScoreWhenDead()
    {
        Score.m_pInstance.AddScore(m_EnemyType);
        EffectManager.m_pInstance.PlayComboEffect(gameObject.transform.position);
    }
    #endregion

    #region Achievement
    /// <summary>
    /// Every mapped type adds one to its own counter. All mapped types except pumpkin man and fire
    /// ball also add one to zombie kills and first blood, and in survival mode to survival kills.
    /// Unmapped types, such as the candy zombie, count nothing.
    /// </summary>
    public virtual void CountDead()
    {
        ACHIEVEMENT_TYPE kAchType = GetAchTypeWithEnemyType();
        if( kAchType == ACHIEVEMENT_TYPE.NONE )
            return;

        AchievementManager.GetInstance().CountAchData(
          kAchType, 1
            );

        bool bIsZombieKiled = false;
        if( kAchType != ACHIEVEMENT_TYPE.PUMPKIN_MAN
            && kAchType != ACHIEVEMENT_TYPE.FIRE_BALL)
        {
            bIsZombieKiled = true;

            AchievementManager.GetInstance().CountAchData(
            ACHIEVEMENT_TYPE.ZOMBIE_KILLED_NUM, 1
            );
        }

        if( bIsZombieKiled )
        {
            AchievementManager.GetInstance().CountAchData(
              ACHIEVEMENT_TYPE.FIRST_BLOOD, 1
                );
        }

        if (GameRunningData.m_pInstance.m_bIsSurvivalMode
            && bIsZombieKiled)
        {
            AchievementManager.GetInstance().CountAchData(
            ACHIEVEMENT_TYPE.SURVIVAL_KILLED, 1);
        }
    }

    /// <summary>
    /// Maps enemy type to achievement counter; the queen counter is fed by ENEMY_QUEUE, and
    /// unlisted types return NONE.
    /// </summary>
    protected ACHIEVEMENT_TYPE GetAchTypeWithEnemyType()
    {
        switch (m_EnemyType)
        {
            case ENEMY_TYPE.ENEMY_ZOMBIE_GIRL:
                return ACHIEVEMENT_TYPE.GIRL;
            case ENEMY_TYPE.ENEMY_ZOMBIE_MINER:
                return ACHIEVEMENT_TYPE.MINER;
            case ENEMY_TYPE.ENEMY_ZOMBIE_PRISONER:
                return ACHIEVEMENT_TYPE.PRISONER;
            case ENEMY_TYPE.ENEMY_ZOMBIE_GHOST:
                return ACHIEVEMENT_TYPE.GHOST;
            case ENEMY_TYPE.ENEMY_ZOMBIE_DOG:
                return ACHIEVEMENT_TYPE.DOG;
            case ENEMY_TYPE.ENEMY_ZOMBIE_SPRINGBROTHER:
                return ACHIEVEMENT_TYPE.SBROTHER;
            case ENEMY_TYPE.ENEMY_ZOMBIE_BUTCHER:
                return ACHIEVEMENT_TYPE.BUTCHER;
            case ENEMY_TYPE.ENEMY_QUEUE:
                return ACHIEVEMENT_TYPE.QUEEN;

            case ENEMY_TYPE.FIRE_BALL:
                return ACHIEVEMENT_TYPE.FIRE_BALL;
            case ENEMY_TYPE.ENEMY_PUMPKINMAN:
                return ACHIEVEMENT_TYPE.PUMPKIN_MAN;
            default:
                return ACHIEVEMENT_TYPE.NONE;
        }
    }
    #endregion

    #endregion

    #endregion
}
