/// <summary>
/// The pot's state; IDLE is the default.
/// </summary>
public enum EPotStauts
{
    IDLE = 0,
    IN_ANIM,
    IN_INVERT,
}
