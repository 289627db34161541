/*
 * Enemy state objects, each of which binds to the enemy's ZombieBase in BeginState and forwards
 * begin, end, message and per-frame logic hooks to it. The three move states all report STATE_MOVE
 * and share the move message and logic handlers, differing only in which begin and end hooks they
 * call. The dead, fly and lightning states add up Time.deltaTime and act once a fixed time has
 * passed. The beaten, dead and fly states ignore incoming messages.
 */
using UnityEngine;

//状态层次：PUBLIC->MOVE->MOVELEFT,MOVERIGHT,OTHER
//同级状态不可互相转化
public class EnemyStateMove : EnemyStateBase
{

    public EnemyStateMove()
    {

    }
    /// <summary>
    /// Each state caches the enemy and its ZombieBase here, so EndState, ProcessMessage and
    /// ProcessLogic rely on BeginState having run first.
    /// </summary>
    public override void BeginState(GameObject kEnemy)
    {
        m_Enemy = kEnemy;
        m_EnemyScript = kEnemy.GetComponent<ZombieBase>();
        m_EnemyState = ENEMY_STATE.STATE_MOVE;     
        m_EnemyScript.MoveStateBegin();
    }
    public override void EndState()
    {
        m_EnemyScript.MoveStateEnd();
    }
    
    public override void ProcessMessage(MessageBase kMsg)
    {
        m_EnemyScript.ProcessMessageWithMove(kMsg);
    }

    public override void ProcessLogic()
    {
        m_EnemyScript.ProcessLogicWithMove();
    }
}
/// <summary>
/// Same handlers as EnemyStateMove except for its own begin and end hooks; it still reports
/// STATE_MOVE.
/// </summary>
public class EnemyStateMoveLeft : EnemyStateBase
{

    public EnemyStateMoveLeft()
    {

    }
    public override void BeginState(GameObject kEnemy)
    {
        m_Enemy = kEnemy;
        m_EnemyScript = kEnemy.GetComponent<ZombieBase>();
        m_EnemyState = ENEMY_STATE.STATE_MOVE;
        m_EnemyScript.MoveLeftStateBegin();
    }
    public override void EndState()
    {
        m_EnemyScript.MoveLeftStateEnd();
    }

    public override void ProcessMessage(MessageBase kMsg)
    {
        m_EnemyScript.ProcessMessageWithMove(kMsg);
    }

    public override void ProcessLogic()
    {
        m_EnemyScript.ProcessLogicWithMove();
    }
}

/// <summary>
/// Counterpart of EnemyStateMoveLeft using the right-hand begin and end hooks, also reporting
/// STATE_MOVE.
/// </summary>
public class EnemyStateMoveRight : EnemyStateBase
{

    public EnemyStateMoveRight()
    {

    }
    public override void BeginState(GameObject kEnemy)
    {
        m_Enemy = kEnemy;
        m_EnemyScript = kEnemy.GetComponent<ZombieBase>();
        m_EnemyState = ENEMY_STATE.STATE_MOVE;
        m_EnemyScript.MoveRightStateBegin();
    }
    public override void EndState()
    {
        m_EnemyScript.MoveRightStateEnd();
    }

    public override void ProcessMessage(MessageBase kMsg)
    {
        m_EnemyScript.ProcessMessageWithMove(kMsg);
    }

    public override void ProcessLogic()
    {
        m_EnemyScript.ProcessLogicWithMove();
    }
}

public class EnemyStateBeAttack : EnemyStateBase
{
    public EnemyStateBeAttack()
    {

    }
    public override void BeginState(GameObject kEnemy)
    {
        m_Enemy = kEnemy;
        m_EnemyScript = kEnemy.GetComponent<ZombieBase>();
        m_EnemyState = ENEMY_STATE.STATE_BEATTACK;
        m_EnemyScript.BeAttack();
    }
    /// <summary>
    /// Messages are dropped for as long as this state lasts.
    /// </summary>
    public override void ProcessMessage(MessageBase msg)
    {

    }
}

public class EnemyStateDead : EnemyStateBase
{
    private float m_CurrentLastingTime = 0;

    /// <summary>
    /// How long the body stays before RemoveEnemy: 2 s, or 4 s for a butcher.
    /// </summary>
    private float m_DeadTime = 2.0f;
    public EnemyStateDead()
    {

    }
    public override void BeginState(GameObject kEnemy)
    {
        m_Enemy = kEnemy;
        m_EnemyScript = kEnemy.GetComponent<ZombieBase>();
        m_EnemyState = ENEMY_STATE.STATE_DEAD;
        // The collider stays off for the whole dead state; EndState re-enables it and sets dieType
        // back to 0.
        m_EnemyScript.SetBoxCollider(false);
        m_EnemyScript.Die();
        m_EnemyScript.CountDead();

        Vector3 pos = m_Enemy.transform.position;
        // Keeps x and y but moves z to 40000.
        m_Enemy.transform.position = new Vector3(pos.x, pos.y, 40 * 1000);

        if (m_EnemyScript.m_EnemyType == ENEMY_TYPE.ENEMY_ZOMBIE_BUTCHER)
        {
            m_DeadTime = 4;
        }

        m_EnemyScript.GetScoreWhenDead();
    }

    public override void EndState()
    {
        m_EnemyScript.m_animator.SetInteger("dieType", 0);
        m_EnemyScript.SetBoxCollider(true);
    }

    public override void ProcessLogic()
    {
        m_CurrentLastingTime += Time.deltaTime;
        // Once more than m_DeadTime has passed, the enemy is handed to ZombieBase.RemoveEnemy.
        if (m_CurrentLastingTime > m_DeadTime)
        {
            m_EnemyScript.RemoveEnemy();
        }
    }
    public override void ProcessCollision(Collider other)
    {

    }
    public override void OnAnimEvent(string animName)
    {

    }
    public override void ProcessMessage(MessageBase msg)
    {

    }
}

/// <summary>
/// Blown-away enemy: it scores through Score.AddScore on entry instead of GetScoreWhenDead.
/// </summary>
public class EnemyStateFly : EnemyStateBase
{
    private float m_CurrentStayTime = 0;

    private float m_StayTime = 1.5f;

    private Vector3 m_FlyDirection;
    public EnemyStateFly()
    {

    }

    public override void BeginState(GameObject kEnemy)
    {
        m_Enemy = kEnemy;
        m_EnemyScript = kEnemy.GetComponent<ZombieBase>();
        m_EnemyState = ENEMY_STATE.STATE_FLY;
        m_FlyDirection = m_EnemyScript.m_FlyDirection;
        Score.m_pInstance.AddScore(m_EnemyScript.m_EnemyType);
        m_EnemyScript.CountDead();
    }
    public override void ProcessLogic()
    {
        m_CurrentStayTime += Time.deltaTime;
        // For 1.5 s it flies and spins; after that it asks ZombieBase to remove it.
        if (m_CurrentStayTime <= m_StayTime)
        {
            BeFly();
        }
        else
        {
            m_EnemyScript.RemoveEnemy();
        }
    }
    
    private void BeFly()
    {
        //沿飞行方向飞出去
        m_Enemy.transform.Translate(m_FlyDirection * Common.BOMB_POWER * Time.deltaTime, Space.World);
        // Spins about its own position on the z axis, so it tumbles while the Translate above
        // carries it along the fly direction.
        m_Enemy.transform.RotateAround(m_Enemy.transform.position, Vector3.forward, Common.ROTATE_SPEED * Time.deltaTime);
    }


    public override void ProcessMessage(MessageBase kMsg)
    {

    }
    public override void ProcessCollision(Collider other)
    {

    }
    public override void OnAnimEvent(string animName)
    {

    }
}

public class EnemyStateSkill : EnemyStateBase
{
    public EnemyStateSkill()
    {

    }
    public override void BeginState(GameObject kEnemy)
    {
        m_Enemy = kEnemy;
        m_EnemyScript = kEnemy.GetComponent<ZombieBase>();
        m_EnemyState = ENEMY_STATE.STATE_SKILL;

        Debug.Log("m_EnemyScript.m_EnemyType : " + m_EnemyScript.m_EnemyType);

        m_EnemyScript.SkillStateBegin();
    }
    public override void EndState()
    {
        m_EnemyScript.SkillStateEnd();
    }
    /// <summary>
    /// Each frame runs Largen, then HandleLayer, then the skill logic, in that order.
    /// </summary>
    public override void ProcessLogic()
    {
        m_EnemyScript.Largen();
        m_EnemyScript.HandleLayer();
        m_EnemyScript.ProcessLogicWithSkill();
    }
    public override void ProcessMessage(MessageBase kMsg)
    {
        //炸弹和炮塔不同
        if (kMsg.msg_Type == MESSAGE_TYPE.MESSAGE_BOMBITEM)
        {
            // Bomb item messages go to BombAttack and skip the skill handler; any other message
            // goes to ProcessMessageWithSkill.
            m_EnemyScript.BombAttack();
            return;
        }

        //可能是猎枪和炮塔攻击
        m_EnemyScript.ProcessMessageWithSkill(kMsg);
    }
    public override void OnAnimEvent(string animName)
    {
    }
}

public class EnemyStateNone : EnemyStateBase
{
    public EnemyStateNone()
    {

    }
    public override void BeginState(GameObject kEnemy)
    {

        m_Enemy = kEnemy;
        m_EnemyScript = kEnemy.GetComponent<ZombieBase>();
        m_EnemyState = ENEMY_STATE.STATE_NONE;
        // The animator's "none" flag is set for exactly as long as this state lasts.
        m_EnemyScript.m_animator.SetBool("none", true);
    }
    public override void EndState()
    {
        m_EnemyScript.m_animator.SetBool("none", false);
    }
    public override void ProcessLogic()
    {
 
    }
}

public class EnemyStateLightning : EnemyStateBase
{

    float m_CurrentStayTime = 0;
    float m_StayTime = 2.2f;
    public EnemyStateLightning()
    {

    }
    public override void BeginState(GameObject kEnemy)
    {
        m_Enemy = kEnemy;
        m_EnemyScript = kEnemy.GetComponent<ZombieBase>();
        m_EnemyState = ENEMY_STATE.STATE_LIGHTNING;
        m_EnemyScript.HitByLightning();

        // Lightning counting, scoring and CountDead all happen once, on entry.
        m_EnemyScript.CalculateLightningNum();
        //计算得分
        m_EnemyScript.GetScoreWhenLightning();
        m_EnemyScript.CountDead();
    }

    public override void EndState()
    {
        m_EnemyScript.LightningStateEnd();
    }

    public override void ProcessLogic()
    {

        //停留一段时间过后获得回馈资源
        m_CurrentStayTime += Time.deltaTime;

        // Once more than 2.2 s have passed, every later call invokes GetBackResource, since the
        // timer is not reset here.
        if (m_CurrentStayTime > m_StayTime)
        {
            m_EnemyScript.GetBackResource();
        }

    }
}
