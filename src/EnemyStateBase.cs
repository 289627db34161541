/// <summary>
/// Base for enemy states: BeginState caches the enemy GameObject and its ZombieBase, and the other
/// hooks are empty virtuals for subclasses to override.
/// </summary>
public class EnemyStateBase
{
    protected ZombieBase m_EnemyScript;
    protected UnityEngine.GameObject m_Enemy;

    /// <summary>
    /// Defaults to STATE_MOVE; a subclass overwrites it in BeginState so GetEnemyState reports the
    /// active state.
    /// </summary>
    protected ENEMY_STATE m_EnemyState = ENEMY_STATE.STATE_MOVE;

    public EnemyStateBase()
    { 
    }

    public virtual void ProcessLogic()
    {
    }

    public virtual void ProcessCollision(UnityEngine.Collider other)
    {
    }

    public virtual void BeginState(UnityEngine.GameObject kEnemy)
    {
        m_Enemy = kEnemy;
        m_EnemyScript = kEnemy.GetComponent<ZombieBase>();
    }

    public virtual void EndState()
    {
    }

    public virtual void ProcessMessage(MessageBase msg)
    {
    }

    public virtual void OnAnimEvent(string animName)
    { 
    }

    public ENEMY_STATE GetEnemyState()
    {
        return m_EnemyState;
    }
}
