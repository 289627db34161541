using UnityEngine;

/*
 * An attack message: the damage a zombie does to the fence, or (retyped MESSAGE_FLY) the direction
 * in which a bomber's blast throws a zombie.
 */
public class MessageBattleInfo : MessageBase
{
    public int m_nAttackValue;
    public Vector3 m_FlyDirection;

    public MessageBattleInfo(int kAttackValue) : base(MESSAGE_TYPE.MESSAGE_ATTACK)
    {
        m_nAttackValue = kAttackValue;
    }

    public void SetFlyDirection(Vector3 kDirection)
    {
        m_FlyDirection = kDirection;
    }
}
