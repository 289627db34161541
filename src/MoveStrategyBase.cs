using UnityEngine;

/*
 * Base of the enemy move strategies. Speeds are world units per second, y negative (downwards).
 * The sideways speed is kept as a size and a direction (-1 left, 0 straight on, 1 right).
 * GetBasicMoveSpeed/X give the current speeds, so a skill can scale them up and back
 * (ZombieDog: x 1.5, then x 0.6667).
 */
public abstract class MoveStrategyBase
{
    protected float m_fSpeed;
    protected float m_fSpeedX;
    protected float m_fDirection;

    protected MoveStrategyBase(float kSpeed, float kSpeedX, float kDirection)
    {
        m_fSpeed = kSpeed;
        m_fSpeedX = kSpeedX;
        m_fDirection = kDirection;
    }

    public virtual float GetSpeedX(Vector3 kPos, GameObject kZombie)
    {
        return m_fSpeedX * m_fDirection;
    }

    public virtual float GetSpeedY(Vector3 kPos)
    {
        return m_fSpeed;
    }

    public void ChangeMoveSpeed(float kSpeed)
    {
        m_fSpeed = kSpeed;
    }

    public void ChangeMoveSpeedX(float kSpeedX)
    {
        m_fSpeedX = Mathf.Abs(kSpeedX);
    }

    public float GetBasicMoveSpeed()
    {
        return m_fSpeed;
    }

    public float GetBasicMoveSpeedX()
    {
        return m_fSpeedX * m_fDirection;
    }

    // Turns sideways and tells the zombie (ZombieDog turns its animation)
    protected void Turn(float kDirection, GameObject kZombie)
    {
        m_fDirection = kDirection;
        kZombie.GetComponent<ZombieBase>().ChangeMoveDirection(kDirection);
    }

    // Lanes' outer edges: a sideways walker turns back there
    protected static float LeftEdge()
    {
        return Common.ENEMY_POS_X[0];
    }

    protected static float RightEdge()
    {
        return Common.ENEMY_POS_X[Common.ENEMY_POS_X.Length - 1];
    }
}
