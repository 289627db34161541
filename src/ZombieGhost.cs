/*
 * A ghost zombie that becomes untouchable once per life. When its y comes within 0.1 of a random
 * height, MoveToSkill enters the skill state. While in that state, every message only plays the
 * invincible effect at m_BlockingPos. m_bIsReleaseSkill stays true until MSG_REBORN clears it.
 */
using UnityEngine;
using System;

public class ZombieGhost : ZombieBase
{

    /// <summary>
    /// The point where the invincible effect is shown when the ghost is touched during its skill.
    /// </summary>
    public Transform m_BlockingPos;

    /// <summary>
    /// The trigger height, drawn from [GHOST_SKILL_BEGIN_POSY, GHOST_SKILL_END_POSY].
    /// </summary>
    private float m_fSkillPosY;
    private bool m_bIsReleaseSkill;

    protected override void ProcessLogic()
    {
        m_pState.ProcessLogic();
    }

    #region 获取幽灵怪手上的随机数

    protected override void EnemyInfoInit()
    {
        m_EnemyType = ENEMY_TYPE.ENEMY_ZOMBIE_GHOST;
        UnityEngine.Random.seed = Guid.NewGuid().GetHashCode();
        m_fSkillPosY = UnityEngine.Random.Range(Common.GHOST_SKILL_BEGIN_POSY, Common.GHOST_SKILL_END_POSY);
        m_bIsReleaseSkill = false;
    }
    protected override void MSG_REBORN(MOVE_TYPE kMoveType)
    {
        base.MSG_REBORN(kMoveType);
        // Clearing the flag on respawn lets the skill fire once more in the new life.
        m_bIsReleaseSkill = false;
    }
    #endregion

    #region 进入技能状态
    protected override void Skill()
    {

    }

    protected override void SkillOver()
    {
        // The check makes SkillOver do nothing if the ghost has already left the skill state.
        if (m_pState.GetEnemyState() == ENEMY_STATE.STATE_SKILL)
        {
            ChangeState(ENEMY_STATE.STATE_MOVE);
        }
    }

    void ChangePos()
    {
    }
    #endregion

    #region 重写消息处理方法
    //在其它状态中调用
    public override void BeBombed(MessageBase kMsg)
    {
        ChangeState(ENEMY_STATE.STATE_DEAD);
    }


    public override void MoveToSkill()
    {

        if (!m_bIsReleaseSkill)
        {
            // A tolerance of 0.1 is used, so a ghost moving more than 0.2 per frame could pass the
            // height without a match.
            if (Mathf.Abs(transform.position.y - m_fSkillPosY) <= 0.1f)
            {
                ChangeState(ENEMY_STATE.STATE_SKILL);
                m_bIsReleaseSkill = true;
                UnityEngine.Random.seed = Guid.NewGuid().GetHashCode();
                // A new height is drawn at once, but it is not used until MSG_REBORN resets the
                // flag.
                m_fSkillPosY = UnityEngine.Random.Range(Common.GHOST_SKILL_BEGIN_POSY, Common.GHOST_SKILL_END_POSY);
            }
        }
    }


    public override void ProcessMessageWithSkill(MessageBase kMsg)
    {
        GameObject kInvincibleEffect = EffectManager.m_pInstance.GetEffectFromPool(EFFECT_TYPE.INVINCIBLE_CLICKED);
        // The message type is ignored, so any message during the skill only plays the effect.
        kInvincibleEffect.GetComponent<InvincibleEffect>().PlayEffect(m_BlockingPos.position);
    }

    public override void ProcessLogicWithSkill()
    {
        // The ghost keeps moving during its skill and can still switch to lightning, fence or
        // attack.
        EnemyTranslate();
        MoveToChangeMoveMethod();
        MoveToLightning();
        MoveToFenceSkill();
        MoveToAttack();
    }

    public override void Die()
    {
        m_animator.SetInteger("dieType", 1);
        SoundController.m_pInstance.PlayDeadSound();
    }
    #endregion
}
