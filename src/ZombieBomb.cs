/*
 * Exploding prisoner zombie: any hit, bomb or blast adds its score, counts the kill and starts its
 * skill state instead of the dead state. When OnAnimEventTrigger receives the skill trigger, every
 * other live enemy within the bomb radius is sent a fly message pushing it away. The skill-over
 * event then removes the bomb zombie, and a lightning hit starts the explosion without scoring.
 */
using UnityEngine;
using System.Collections.Generic;

public class ZombieBomb : ZombieBase 
{
    List<GameObject> m_EnemyAlive;

    #region 父类方法

    protected override void ProcessLogic()
	{
        m_pState.ProcessLogic();
	}
    protected override void EnemyInfoInit()
    {
        m_EnemyType = ENEMY_TYPE.ENEMY_ZOMBIE_PRISONER;
    }

    #region Die
    public override void BeAttack()
    {
        Score.m_pInstance.AddScore(m_EnemyType);
        CountDead();
        ChangeState(ENEMY_STATE.STATE_SKILL);  
    }

    public override void BeBombed(MessageBase kMsg)
    {
        BeAttack();
    }

    public override void BombAttack()
    {
        BeAttack();
    }
    #endregion

    #region 攻击
    protected override void Skill()
    {
        SoundController.m_pInstance.PlayFenceBeAttackedSound();

        m_EnemyAlive = EnemyManager.m_pInstance.m_EnemyAlive;
        // The zombie itself is skipped, so it never sends a fly message to itself.
        for (int i = 0; i < m_EnemyAlive.Count; ++i)
        {
            GameObject kEnemy = m_EnemyAlive[i];
            if (kEnemy != this.gameObject && IsInDistance(kEnemy))
            {
                // The push direction points from the bomb to the enemy, with z dropped before
                // normalising so depth does not tilt it.
                Vector3 kFlyDirection = kEnemy.transform.position - transform.position;
                kFlyDirection.z = 0;
                kFlyDirection.Normalize();
                MessageBattleInfo kInfo = new MessageBattleInfo(0);
                kInfo.SetFlyDirection(kFlyDirection);
                kInfo.msg_Type = MESSAGE_TYPE.MESSAGE_FLY;
                kEnemy.SendMessage("MSG_ENEMY_BEHAVIOUR", kInfo);
            }
        }
    }

    /// <summary>
    /// Ends the explosion by clearing the skill flag and removing the bomb zombie.
    /// </summary>
    protected override void SkillOver()
    {
        if (m_animator != null)
        {
            m_animator.SetBool("skill", false);
        }
        RemoveEnemy();
    }   

    protected override void AttackOver()
    {
        if (m_animator != null)
        {
            m_animator.SetBool("attacking", false);
            m_animator.SetBool("skill", false);
        }
        RemoveEnemy();
        m_bCanBeAttack = true;
    }

    private bool IsInDistance(GameObject kEnemy)
    {
        // Compares squared distance against BOMB_RADIUS_SQ, avoiding a square root: offsets of 3
        // and 4 give 25, which is in range when the squared radius is 25 or more.
        float difX = kEnemy.transform.position.x - transform.position.x;
        float difY = kEnemy.transform.position.y - transform.position.y;

        //卡片和敌人检测距离
        if (difX * difX + difY * difY <= Common.BOMB_RADIUS_SQ)
        {
            return true;
        }
        return false;
    }
    #endregion

    #region 技能
    public override void HitByLightning()
    {
        ChangeState(ENEMY_STATE.STATE_SKILL);
    }
    #endregion
    #endregion
}
