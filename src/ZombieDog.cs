/*
 * A zombie dog that makes timed dashes. MoveToSkill counts calls and enters the skill state when
 * the count reaches a random threshold. SkillStateBegin scales forward and sideways speed by 1.5
 * and SkillStateEnd scales them by 0.6667; note that 1.5 × 0.6667 = 1.00005. Each move state's End
 * method records itself in m_LastEnemyState. After m_fTargetTime seconds of dashing,
 * EnemyStateBack returns the dog to that straight, left or right move. The sign of the sideways
 * speed decides which of the three move states is used.
 */
using UnityEngine;
using System;

public class ZombieDog : ZombieBase
{
    /// <summary>
    /// The number of MoveToSkill calls between dashes, redrawn after each dash. m_nFrameCount
    /// counts up to it.
    /// </summary>
    private int m_nSkillTime;
    private int m_nFrameCount;

    /// <summary>
    /// Dash length in seconds, compared with m_fCurrntTime, which SkillStateBegin resets.
    /// </summary>
    private float m_fTargetTime = 1f;
    private float m_fCurrntTime;

    // 上一次的状态
    private ENEMY_STATE m_LastEnemyState;

	

    protected override void ProcessLogic()
    {
        m_pState.ProcessLogic();
    }


    protected override void EnemyInfoInit()
    {
        m_EnemyType = ENEMY_TYPE.ENEMY_ZOMBIE_DOG;
        UnityEngine.Random.seed = Guid.NewGuid().GetHashCode();
        // Reseeds the global random from a new Guid hash. It then draws the first threshold as an
        // int in [DOG_SKILL_BEGIN, DOG_SKILL_END).
        m_nSkillTime = UnityEngine.Random.Range(Common.DOG_SKILL_BEGIN, Common.DOG_SKILL_END);
    }


    protected override void SetAnimAfterMoveStrategy()
    {
        //每次修改移动策略后，根据X轴的值决定最终的值
        Debug.LogWarning("狗狗改变移动策略");
        // Only the sign of the base sideways speed matters: 0 means straight, positive means right
        // and negative means left.
        float kDirection = m_MoveStrategy.GetBasicMoveSpeedX();
        if (kDirection == 0)                //正常前行
        {
            Debug.LogWarning("狗狗改变移动策略 : 直线");
            ChangeState(ENEMY_STATE.STATE_MOVE);
        }
        else if (kDirection > 0)            //右
        {
            Debug.LogWarning("狗狗改变移动策略 : 右");
            ChangeState(ENEMY_STATE.STATE_MOVE_RIGHT);
        }
        else                                //左
        {
            Debug.LogWarning("狗狗改变移动策略 : 左");
            ChangeState(ENEMY_STATE.STATE_MOVE_LEFT);
        }
    }

    public override void RemoveEnemy()
    {
        base.RemoveEnemy();
        m_animator.SetBool("moving", true);
    }

    #region 重写科技方法

    public override void MoveStateBegin()
    {
        m_animator.SetBool("moving", true);
    }


    public override void MoveStateEnd()
    {
        m_animator.SetBool("moving", false);
        // Records the state being left so that EnemyStateBack can return to it after a dash.
        m_LastEnemyState = ENEMY_STATE.STATE_MOVE;
    }


    public override void MoveToSkill()
    {
        //如果当前狗狗的位置 , 距离 最下方只有50个像素的时候 , 不会出发技能进行加速
        float DistanToBottom = 4f - this.gameObject.transform.position.y;
        // Dashes only start while the dog is at least 0.5 units below y = 4, and the counter does
        // not advance otherwise. For example, at y 3.7 the distance is 0.3, so nothing happens.
        if (DistanToBottom >= 0.5f)
        {

            //每经过一段时间 , 怪物狗狗释放一次技能
            m_nFrameCount++;
            // Needs an exact match with the threshold. The counter then restarts at 0 with a new
            // draw.
            if (m_nFrameCount == m_nSkillTime)
            {
                ChangeState(ENEMY_STATE.STATE_SKILL);
                m_nSkillTime = UnityEngine.Random.Range(Common.DOG_SKILL_BEGIN, Common.DOG_SKILL_END);
                m_nFrameCount = 0;
            }
        }
    }

    public override void ChangeMoveDirection(float kDirection)
    {
        Debug.LogWarning("改变方向");
        // A direction of exactly 0 leaves the current state unchanged.
        if (kDirection > 0)                  //向右方向 , 压制
        {
            Debug.LogWarning("kDirection is : 向右移动");
            ChangeState(ENEMY_STATE.STATE_MOVE_RIGHT);
        }
        else if (kDirection < 0)             //向左方向 , 压制
        {
            Debug.LogWarning("kDirection is : 向左移动"); 
            ChangeState(ENEMY_STATE.STATE_MOVE_LEFT);
        }
    }

    public override void MoveLeftStateBegin()
    {
        Debug.LogWarning("播放向左移动动画");
        m_animator.SetBool("turnLeft", true);
    }


    public override void MoveLeftStateEnd()
    {
        m_animator.SetBool("turnLeft", false);
        m_LastEnemyState = ENEMY_STATE.STATE_MOVE_LEFT;
    }

    public override void MoveRightStateBegin()
    {
        Debug.LogWarning("播放向右移动动画");
        m_animator.SetBool("turnRight", true);
    }

    public override void MoveRightStateEnd()
    {
        m_animator.SetBool("turnRight", false);
        m_LastEnemyState = ENEMY_STATE.STATE_MOVE_RIGHT;
    }


    public override void SkillStateBegin()
    {
        // Both speeds are taken from the base values, so the dash speed is 1.5 times the base.
        m_MoveStrategy.ChangeMoveSpeed(1.5f * m_MoveStrategy.GetBasicMoveSpeed());
        m_MoveStrategy.ChangeMoveSpeedX(1.5f * m_MoveStrategy.GetBasicMoveSpeedX());
		m_fCurrntTime = 0;
        SoundController.m_pInstance.PlaySoundByName("ZombieDog");
        Debug.Log("怪物狗释放技能");
    }

    public override void SkillStateEnd()
    {
        m_MoveStrategy.ChangeMoveSpeedX(0.6667f * m_MoveStrategy.GetBasicMoveSpeedX());
        m_MoveStrategy.ChangeMoveSpeed(0.6667f * m_MoveStrategy.GetBasicMoveSpeed());
    }

    public override void ProcessLogicWithSkill()
    {
        base.ProcessLogicWithSkill();
        // Time spent in this dash, in seconds.
        m_fCurrntTime += Time.deltaTime;
		
        // The dog keeps moving and running its transition checks while dashing. The time-out test
        // comes last, so any of these checks may change state first.
        EnemyTranslate();
        MoveToChangeMoveMethod();
        MoveToBeHitByPassiveLit();
        MoveToAttack();
        MoveToLightning();
        MoveToFenceSkill();
        if (m_fCurrntTime > m_fTargetTime)
        {
            EnemyStateBack();
        }
    }


    /// <summary>
    /// Returns to the move state recorded by the last MoveStateEnd, MoveLeftStateEnd or
    /// MoveRightStateEnd call. Any other recorded value leaves the state as it is.
    /// </summary>
    private void EnemyStateBack()
    {
        switch (m_LastEnemyState)
        {
            case ENEMY_STATE.STATE_MOVE:
                ChangeState(ENEMY_STATE.STATE_MOVE);
                break;
            case ENEMY_STATE.STATE_MOVE_LEFT:
                ChangeState(ENEMY_STATE.STATE_MOVE_LEFT);
                break;
            case ENEMY_STATE.STATE_MOVE_RIGHT:
                ChangeState(ENEMY_STATE.STATE_MOVE_RIGHT);
                break;
            default:
                break;
        }
    }

    public override void ProcessMessageWithSkill(MessageBase kMsg)
    {
        // Messages during a dash are handled by the move-state handler.
        ProcessMessageWithMove(kMsg);
    }

    public override void Die()
    {
        // The integer Range excludes 3, so the death animation is 1 or 2.
        m_animator.SetInteger("dieType", UnityEngine.Random.Range(1, 3));
        SoundController.m_pInstance.PlayDeadSound();
    }
    #endregion
}
