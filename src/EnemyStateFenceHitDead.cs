/*
 * Runs the fatal fence knock-back: the zombie slides toward the death height for one second, then
 * its type's score is added and it is removed, which replaces this state with the none state.
 */
using UnityEngine;

public class EnemyStateFenceHitDead : EnemyStateBase
{
    float m_CurrentStayTime;
    float m_StayTime = 1.0f;
    public override void BeginState(GameObject kEnemy)
    {
        m_Enemy = kEnemy;
        m_EnemyScript = m_Enemy.GetComponent<ZombieBase>();
        m_EnemyState = ENEMY_STATE.STATE_FENCE_HITDEAD;
    }

    public override void EndState()
    { }

    public override void ProcessLogic()
    {
        m_EnemyScript.Largen();
        m_EnemyScript.HandleLayer();

        m_EnemyScript.FenceHitDead();

        m_CurrentStayTime += Time.deltaTime;
        if (m_CurrentStayTime > m_StayTime)
        {
            Score.m_pInstance.AddScore(m_EnemyScript.m_EnemyType);
            m_EnemyScript.RemoveEnemy();
        }
    }
}
