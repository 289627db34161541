/*
 * The bomb item's message: every living enemy that gets it is blown up.
 */
public class MessageBombItem : MessageBase
{
    public MessageBombItem() : base(MESSAGE_TYPE.MESSAGE_BOMBITEM)
    {
    }
}
