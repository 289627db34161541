/*
 * Holds a zombie in the fence knock-back state. Each frame it rescales the zombie, sets its depth
 * and slides it toward the knock-back height, and after 1.5 seconds it returns the zombie to the
 * move state. A bomb item kills it and a hit switches it to the be-attack state.
 */
using UnityEngine;

public class EnemyStateFenceHitBack : EnemyStateBase
{
    float m_CurrentStayTime;
    float m_StayTime = 1.5f;
    public override void BeginState(GameObject kEnemy)
    {
        m_Enemy = kEnemy;
        m_EnemyScript = m_Enemy.GetComponent<ZombieBase>();
        m_EnemyState = ENEMY_STATE.STATE_FENCE_HITBACK;
    }

    public override void EndState()
    { }

    public override void ProcessLogic()
    {
        m_EnemyScript.Largen();
        m_EnemyScript.HandleLayer();

        m_EnemyScript.FenceHitBack();

        // The timer starts at zero because ChangeState builds a fresh state object on every entry.
        m_CurrentStayTime += Time.deltaTime;
        if( m_CurrentStayTime > m_StayTime )
        {
            m_EnemyScript.ChangeState(ENEMY_STATE.STATE_MOVE);
        }
    }
    public override void ProcessMessage(MessageBase kMsg)
    {
        if( kMsg.msg_Type == MESSAGE_TYPE.MESSAGE_BOMBITEM )
            m_EnemyScript.BombAttack();
        else if(kMsg.msg_Type == MESSAGE_TYPE.MESSAGE_BEATTACK)
        {
            m_EnemyScript.ChangeState(ENEMY_STATE.STATE_BEATTACK);
        }
    }
}
