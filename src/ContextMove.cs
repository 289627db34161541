/*
 * Every movement query and speed change goes straight to whichever MoveStrategyBase was last set,
 * so swapping strategies changes how the zombie moves without changing its callers.
 */
using UnityEngine;

/*
 * Holds an enemy's current move strategy and passes the zombie's calls on to it.
 */
public class ContextMove
{
    /// <summary>
    /// Null until SetMoveStrategy runs; every method below calls through it, so SetMoveStrategy
    /// must come first or they throw.
    /// </summary>
    MoveStrategyBase m_Strategy;

    public void SetMoveStrategy(MoveStrategyBase kStrategy)
    {
        m_Strategy = kStrategy;
    }

    public float GetSpeedX(Vector3 kPos, GameObject kZombie)
    {
        return m_Strategy.GetSpeedX(kPos, kZombie);
    }

    public float GetSpeedY(Vector3 kPos)
    {
        return m_Strategy.GetSpeedY(kPos);
    }

    public void ChangeMoveSpeed(float kSpeed)
    {
        m_Strategy.ChangeMoveSpeed(kSpeed);
    }

    public void ChangeMoveSpeedX(float kSpeedX)
    {
        m_Strategy.ChangeMoveSpeedX(kSpeedX);
    }

    public float GetBasicMoveSpeed()
    {
        return m_Strategy.GetBasicMoveSpeed();
    }

    public float GetBasicMoveSpeedX()
    {
        return m_Strategy.GetBasicMoveSpeedX();
    }
}
