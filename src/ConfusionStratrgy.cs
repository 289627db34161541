using UnityEngine;

/*
 * MOVE_CONFUSION: down the field, now and then (every 0.5 to 1.5 s) picking at random to go left,
 * right or straight on; turns back at the outer lanes. The zombie is told of every turn.
 */
public class ConfusionStratrgy : MoveStrategyBase
{
    float m_fTurnTime;

    public ConfusionStratrgy(float kSpeed) : base(kSpeed, 0.8f * Mathf.Abs(kSpeed), 0f)
    {
        m_fTurnTime = Random.Range(0.5f, 1.5f);
    }

    public override float GetSpeedX(Vector3 kPos, GameObject kZombie)
    {
        m_fTurnTime -= Time.deltaTime;
        if (m_fTurnTime <= 0)
        {
            m_fTurnTime = Random.Range(0.5f, 1.5f);
            float kDirection = Random.Range(-1, 2);
            if (kDirection != m_fDirection)
            {
                Turn(kDirection, kZombie);
            }
        }
        if ((m_fDirection > 0 && kPos.x >= RightEdge()) || (m_fDirection < 0 && kPos.x <= LeftEdge()))
        {
            Turn(-m_fDirection, kZombie);
        }
        return base.GetSpeedX(kPos, kZombie);
    }
}
