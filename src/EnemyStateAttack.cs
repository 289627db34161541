/// <summary>
/// Attack state for a zombie: entering raises the animator's "attacking" flag and plays the attack
/// sound, leaving clears the flag, and messages go to the zombie's attack handler.
/// </summary>
public class EnemyStateAttack : EnemyStateBase
{
    public EnemyStateAttack() : base() { }

    public override void BeginState(UnityEngine.GameObject kEnemy)
    {
        // Repeats the base setup instead of calling it; m_EnemyScript must be set before the
        // animator and sound calls below.
        m_Enemy = kEnemy;
        m_EnemyScript = kEnemy.GetComponent<ZombieBase>();

        m_EnemyState = ENEMY_STATE.STATE_ATTACK;

        m_EnemyScript.m_animator.SetBool("attacking", true);

        m_EnemyScript.AttackSound();
    }

    public override void EndState()
    {
        m_EnemyScript.m_animator.SetBool("attacking", false);
    }

    public override void ProcessLogic()
    {
        
    }

    public override void ProcessCollision(UnityEngine.Collider other)
    {
    }

    public override void ProcessMessage(MessageBase msg)
    {
        m_EnemyScript.ProcessMessageWithAttack(msg);
    }
}
