using UnityEngine;

/*
 * MOVE_CROSS: down the field while walking sideways back and forth across the lanes, as fast
 * sideways as downwards; turns at the outer lanes and tells the zombie.
 */
public class TestStrategy : MoveStrategyBase
{
    public TestStrategy(float kSpeed) : base(kSpeed, Mathf.Abs(kSpeed), Random.Range(0, 2) == 0 ? -1f : 1f)
    {
    }

    public override float GetSpeedX(Vector3 kPos, GameObject kZombie)
    {
        if ((m_fDirection > 0 && kPos.x >= RightEdge()) || (m_fDirection < 0 && kPos.x <= LeftEdge()))
        {
            Turn(-m_fDirection, kZombie);
        }
        return base.GetSpeedX(kPos, kZombie);
    }
}
