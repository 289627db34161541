/*
 * An enemy that survives its first hit. The first BeAttack enters the skill state and any later
 * one kills it, with m_bIsDeadOnce marking the spent life. The flag also picks the animator
 * parameters: moving and shocked before the first death, moving_02 and shocked_02 after it.
 * m_nMoveState and m_nLightState record which parameter was set so that the End methods clear the
 * same one. The end of a lightning hit also uses up the spare life.
 */
using UnityEngine;
using System;

public class ZombieSBrother : ZombieBase
{
    // 长春哥是否死亡过一次
    bool m_bIsDeadOnce;

    /// <summary>
    /// 1 means moving was set and 2 means moving_02 was set. 0 means neither has been set since the
    /// last reset.
    /// </summary>
    int m_nMoveState;
    /// <summary>
    /// 1 means shocked was set and 2 means shocked_02. 0 means no lightning hit since the last
    /// reset.
    /// </summary>
    int m_nLightState;

    #region 获取存储随机出来的参数
    protected override void EnemyInfoInit()
    {
        m_EnemyType = ENEMY_TYPE.ENEMY_ZOMBIE_SPRINGBROTHER;
        m_bIsDeadOnce = false;
    }
    #endregion

    #region 重写方法
    protected override void ProcessLogic()
    {
        m_pState.ProcessLogic();
    }


    protected override void MSG_REBORN(MOVE_TYPE kMoveType)
    {
        // The flags are reset before the animator check, so they are cleared even when the rest of
        // the respawn is skipped.
        m_bIsDeadOnce = false;
        m_nMoveState = 0;
        m_nLightState = 0;

        //进行判断 , 一旦发现 Animator已经销毁 , 不会处理后续
        if (this.m_animator != null)
        {
            MyDebug.Log("Reborn");
            SetEnemyMoveStrategy(kMoveType);
            ChangeState(ENEMY_STATE.STATE_MOVE);
            this.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
            m_bCanBeAttack = true;
        }
        
    }


    public override void Die()
    {
        m_animator.SetInteger("dieType", UnityEngine.Random.Range(1, 3));
        SoundController.m_pInstance.PlayDeadSound();
        m_bIsDeadOnce = false;
        m_nMoveState = 0;
        m_nLightState = 0;
    }
    #endregion

    #region 进入技能状态

    public override void BeAttack()
    {
        // The first hit plays the first-death sound and enters the skill state instead of dying.
        if (!m_bIsDeadOnce)
        {
            SoundController.m_pInstance.PlaySoundByName("ZombieSBrother_Die1st");
            ChangeState(ENEMY_STATE.STATE_SKILL);
            Debug.Log("春哥释放技能");
        }
        else
        {
            ChangeState(ENEMY_STATE.STATE_DEAD);
        }
        // Set after the branch, so only the first call takes the skill path and every later call
        // dies.
        m_bIsDeadOnce = true;
        
    }
 
    protected override void Skill()
    {
        
    }

    protected override void SkillOver()
    {
        ChangeState(ENEMY_STATE.STATE_MOVE);
    }

    #endregion


    #region 重写雷击处理方式

    public override void HitByLightning()
    {
        Debug.Log("该怪物有没有死过 : " + m_bIsDeadOnce);
        // Picks the shocked animation that matches the current life and records it for
        // LightningStateEnd.
        if (!m_bIsDeadOnce)
        {
            m_animator.SetBool("shocked", true);
            m_nLightState = 1;
        }
        else
        {
            m_animator.SetBool("shocked_02", true);
            m_nLightState = 2;
        }
        SoundController.m_pInstance.PlaySoundByName("Thunder_Touch");
        Debug.Log("闪电状态");
    }

    public override void LightningStateEnd()
    {
        // Lightning uses up the spare life, so the next BeAttack kills.
        m_bIsDeadOnce = true;
        Debug.Log("当前结束的闪电状态是 : " + m_nLightState);
        // Clears only the parameter set by HitByLightning. A value of 0 clears nothing.
        if(m_nLightState == 1)
        {
            m_animator.SetBool("shocked", false);
        }
        else if(m_nLightState == 2)
        {
            m_animator.SetBool("shocked_02", false);
        }
    }

    void LightningToMoveState()
    {
        // Moves up 0.3 units before returning to the move state.
        transform.Translate(Vector3.up * 0.3f);
        ChangeState(ENEMY_STATE.STATE_MOVE);
    }
    #endregion

    #region 回收处理
    public override void GetBackResource()
    {
        //只有该怪物死亡之后，才会回收到资源池中
        if(!m_bIsDeadOnce)
        {
            return;
        }
        RemoveEnemy();
        this.GetComponent<BoxCollider>().enabled = true;
    }
    #endregion

    #region 限制点击范围
    void OnAnim_UnableBoxCollider()
    {
        //禁用盒子碰撞器
        SetBoxCollider(false);
    }
    void OnAnim_EnableBoxCollider()
    {
        //启用盒子碰撞器
        SetBoxCollider(true);
    }
    #endregion

    #region 动画处理
    public override void MoveStateBegin()
    {
        Debug.Log("移动状态开始 : 死亡标记是 : " + m_bIsDeadOnce);
		// Chooses the moving parameter set for the current life and records it for MoveStateEnd.
		if(!m_bIsDeadOnce)
        {
            m_animator.SetBool("moving", true);
            m_nMoveState = 1;
        }
		else
        {
            m_animator.SetBool("moving_02", true);
            m_nMoveState = 2;
        }
    }

    public override void MoveStateEnd()
    {
        Debug.Log("结束移动状态");
        // Clears the parameter recorded by MoveStateBegin. A value of 0 clears nothing.
        if(m_nMoveState == 1)
        {
            m_animator.SetBool("moving", false);
        }
        else if(m_nMoveState == 2)
        {
            m_animator.SetBool("moving_02", false);
        }
    }
    #endregion

    #region 攻击处理

    protected override void AttackOver()
    {
        
        // Only the animator calls are guarded. RemoveEnemy and the attackable flag run either way.
        if (this.m_animator != null)
        {
            Debug.Log("攻击动画播放");
            m_animator.SetBool("attacking", false);
            m_animator.SetBool("none", true);
        }
        // After its attack the enemy removes itself and is made attackable again.
        RemoveEnemy();
        m_bCanBeAttack = true;
    }

    void OnAnim_PlaySound(string kSoundName)
    {
        SoundController.m_pInstance.PlaySoundByName(kSoundName);
    }
    #endregion
}
