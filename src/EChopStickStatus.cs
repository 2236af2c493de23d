/// <summary>
/// The chopsticks' cycle: IDLE, IN_PICK_BACK, IN_PICK, IN_COMBINE, then IDLE again.
/// </summary>
public enum EChopStickStatus
{
    IDLE = 0,
    IN_PICK_BACK,
    IN_PICK,
    IN_COMBINE,
}
