/*
 * A queen enemy that never walks. It starts and respawns in the skill state, and Skill teleports
 * it to a random column and depth. SkillOver then enters the attack state, and AttackOver spawns a
 * fireball at m_FireBallPos. MoveToSkill counts calls to a random threshold to set off the next
 * teleport. During the skill state taps and fly messages do nothing. During attack they only show
 * the invincible effect. A bomb item kills the queen in both states.
 */
using UnityEngine;
using System;

public class ZombieQueue : ZombieBase
{
    private int m_nFrameCount;
    private int m_nSkillTime;

    /// <summary>
    /// The spawn point for the fireball created in AttackOver.
    /// </summary>
    public Transform m_FireBallPos;
    /// <summary>
    /// Where the invincible effect appears when the queen is tapped during an attack.
    /// </summary>
    public Transform m_InvinciblePos;

    #region 获取存储随机出来的参数
    protected override void EnemyInfoInit()
    {
        m_EnemyType = ENEMY_TYPE.ENEMY_QUEUE;
        // The integer Range gives a threshold in [QUEUE_SKILL_BEGIN, QUEUE_SKILL_END).
        m_nSkillTime = UnityEngine.Random.Range(Common.QUEUE_SKILL_BEGIN, Common.QUEUE_SKILL_END);
    }
    protected override void InitEnemyState()
    {
        // The first state is skill, so the queen teleports before its first attack.
        m_pState = new EnemyStateSkill();
        m_pState.BeginState(this.gameObject);
    }
    #endregion


    #region 初始化工作
    protected override void ProcessLogic()
    {
        m_pState.ProcessLogic();
    }

    protected override void MSG_REBORN(MOVE_TYPE kMoveType)
    {
        // Respawn enters the skill state directly and clears rotation. base.MSG_REBORN is not
        // called here.
        ChangeState(ENEMY_STATE.STATE_SKILL);
        this.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
    }

    private void InitQueenData()
    {
    }

    #endregion

    #region 怪物状态的切换
    public override void BeAttack()
    {
        ChangeState(ENEMY_STATE.STATE_DEAD);
        InitQueenData();
    }

    public override void BombAttack()
    {
        ChangeState(ENEMY_STATE.STATE_DEAD);
        InitQueenData();
    }

    #endregion

    #region 技能状态下

    private Vector3 ChangePos()
    {
        // Takes x from ENEMY_POS_X at an index from 1 to Length-1, since the integer Range
        // excludes its max and index 0 is never used. Takes y at random between
        // QUEUE_POS_NEAREST_Y and QUEEN_POS_FAREST_Y, and keeps z.
        return new Vector3(Common.ENEMY_POS_X[UnityEngine.Random.Range(1, Common.ENEMY_POS_X.Length)], UnityEngine.Random.Range(Common.QUEUE_POS_NEAREST_Y, Common.QUEEN_POS_FAREST_Y), transform.position.z);
    }


    protected override void Skill()
    {
        // The teleport itself. SkillStateBegin has already played the same sound once.
        transform.position = ChangePos();
        SoundController.m_pInstance.PlaySoundByName("Teleport");
    }


    protected override void SkillOver()
    {
        // Each teleport leads straight into an attack.
        ChangeState(ENEMY_STATE.STATE_ATTACK);
    }
    #endregion

    #region 攻击状态下
    protected override void AttackTrigger()
    {
        // The queen cannot be attacked from the attack trigger until ChangeToMoveState or
        // CanBeAttackWithSkill sets the flag back to true.
        m_bCanBeAttack = false;
    }


    protected override void AttackOver()
    {
        // The fireball is created when the attack ends, not when it is triggered.
        EnemyManager.m_pInstance.CreateFireBall(m_FireBallPos.position);
        SoundController.m_pInstance.PlaySoundByName("Queen_FireballShoot");
    }

    protected void ChangeToMoveState()
    {
        m_bCanBeAttack = true;
        ChangeState(ENEMY_STATE.STATE_MOVE);
    }
    #endregion

    #region 重写攻击消息处理

    /// <summary>
    /// An empty override, so the queen is never moved by translation.
    /// </summary>
    public override void EnemyTranslate()
    {

    }

    /// <summary>
    /// An empty override, so the queen does not enter the attack state through this check.
    /// </summary>
    public override void MoveToAttack()
    {

    }

    public override void MoveToSkill()
    {
        m_nFrameCount++;
        // Needs an exact match, as with the dog. The count resets to 0 with a new threshold.
        if (m_nFrameCount == m_nSkillTime)
        {
            ChangeState(ENEMY_STATE.STATE_SKILL);
            m_nSkillTime = UnityEngine.Random.Range(Common.QUEUE_SKILL_BEGIN, Common.QUEUE_SKILL_END);
            m_nFrameCount = 0;
        }
    }

    public override void SkillStateBegin()
    {
        m_animator.SetBool("skill", true);
        SoundController.m_pInstance.PlaySoundByName("Teleport");
    }

    public override void SkillStateEnd()
    {
        m_animator.SetBool("skill", false);
    }

    void CanBeAttackWithSkill()
    {
        m_bCanBeAttack = true;
    }
    #endregion

    #region 重写技能消息处理

    public override void ProcessMessageWithSkill(MessageBase kMsg)
    {
        // Only a bomb item has an effect here. Tap and fly messages are swallowed without any
        // effect.
        switch (kMsg.msg_Type)
        {
            case MESSAGE_TYPE.MESSAGE_BEATTACK:
                break;
            case MESSAGE_TYPE.MESSAGE_FLY:
                break;
            case MESSAGE_TYPE.MESSAGE_BOMBITEM:
                BombAttack();
                break;
            default:
                break;
        }
    }

    #endregion

    #region 攻击消息处理

    public override void AttackSound()
    {
        SoundController.m_pInstance.PlaySoundByName("Queen_Charge");
    }

    public override void ProcessMessageWithAttack(MessageBase kMsg)
    {
        // Taps and fly messages only show the invincible effect. A bomb item still kills the
        // queen.
        switch (kMsg.msg_Type)
        {
            case MESSAGE_TYPE.MESSAGE_BEATTACK:
                EffectManager.m_pInstance.PlayInvincibleEffect(m_InvinciblePos.position);
                break;
            case MESSAGE_TYPE.MESSAGE_FLY:
                EffectManager.m_pInstance.PlayInvincibleEffect(m_InvinciblePos.position);
                break;
            case MESSAGE_TYPE.MESSAGE_BOMBITEM:
                BombAttack();
                break;
            default:
                break;
        }
    }
    #endregion
}
