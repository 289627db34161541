/*
 * MOVE_LINE: straight down the lane.
 */
public class StraightStratrgy : MoveStrategyBase
{
    public StraightStratrgy(float kSpeed) : base(kSpeed, 0f, 0f)
    {
    }
}
