/*
 * A message sent to an enemy or the fence (MSG_ENEMY_BEHAVIOUR / ProcessState); its type says what
 * happened.
 */
public class MessageBase
{
    public MESSAGE_TYPE msg_Type;

    public MessageBase(MESSAGE_TYPE kType)
    {
        msg_Type = kType;
    }

    public MESSAGE_TYPE GetMessageType()
    {
        return msg_Type;
    }
}
