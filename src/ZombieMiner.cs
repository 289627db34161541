/*
 * A miner zombie that digs once per life. When its y comes within 0.1 of a random height between
 * -2 and 1.5, it enters the skill state, plays the dig sound and sets its speed to 1.2 times the
 * base. While digging, messages only play the invincible effect at its position. SkillOver returns
 * it to moving with the dig-out sound, and m_bIsReleaseSkill blocks a repeat until MSG_REBORN.
 */
using UnityEngine;
using System;

public class ZombieMiner : ZombieBase
{

    private float m_fSkillPosY;
    private bool m_bIsReleaseSkill;

    protected override void ProcessLogic()
    {
        m_pState.ProcessLogic();
    }

    protected override void EnemyInfoInit()
    {
        m_EnemyType = ENEMY_TYPE.ENEMY_ZOMBIE_MINER;
        UnityEngine.Random.seed = Guid.NewGuid().GetHashCode();
        // The min and max are given in reverse order. The float Range still returns a value
        // between -2 and 1.5.
        m_fSkillPosY = UnityEngine.Random.Range(1.5f, -2f);
        m_bIsReleaseSkill = false;
    }
    protected override void MSG_REBORN(MOVE_TYPE kMoveType)
    {
        base.MSG_REBORN(kMoveType);
        // Clearing the flag lets the dig happen again after respawn.
        m_bIsReleaseSkill = false;
    }

    #region 技能状态下
    protected override void Skill()
    {
    }


    protected override void SkillOver()
    {
        ChangeState(ENEMY_STATE.STATE_MOVE);
        SoundController.m_pInstance.PlaySoundByName("Dig_Out");
    }

    #endregion

    #region 重写父类方法

    public override void MoveToSkill()
    {
        if (!m_bIsReleaseSkill)
        {
            // The tolerance is 0.1 world units on y only.
            if (Mathf.Abs(transform.position.y - m_fSkillPosY) <= 0.1f)
            {
                ChangeState(ENEMY_STATE.STATE_SKILL);
                SoundController.m_pInstance.PlaySoundByName("Dig");
                m_bIsReleaseSkill = true;
                UnityEngine.Random.seed = Guid.NewGuid().GetHashCode();
                // Drawn at once but unused until MSG_REBORN clears the flag.
                m_fSkillPosY = UnityEngine.Random.Range(1.5f, -2f);
                // Set from the base speed, not the current one. For example, a base of 2 gives
                // 2.4.
                m_MoveStrategy.ChangeMoveSpeed(1.2f * m_MoveStrategy.GetBasicMoveSpeed());
                Debug.Log("矿工的速度是 : " + 1.2f * m_MoveStrategy.GetBasicMoveSpeed());
            }
        }
    }

    public override void ProcessMessageWithSkill(MessageBase kMsg)
    {
        // The message type is ignored; every message during the dig gets the same effect.
        GameObject kInvincibleEffect = EffectManager.m_pInstance.GetEffectFromPool(EFFECT_TYPE.INVINCIBLE_CLICKED);
        InvincibleEffect kInvincible = kInvincibleEffect.GetComponent<InvincibleEffect>();
        Debug.Log("无敌状态  :  " + kInvincibleEffect.GetInstanceID());
        kInvincible.PlayEffect(transform.position);
    }
    #endregion
}
