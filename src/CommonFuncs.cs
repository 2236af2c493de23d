/// <summary>
/// Angle helpers, in degrees.
/// </summary>
public static class CommonFuncs
{
    /// <summary>
    /// The same angle in (-180, 180]; 350 gives -10.
    /// </summary>
    public static float ReviseAngle(float angle)
    {
        angle %= 360f;
        if (angle > 180f)
        {
            angle -= 360f;
        }
        else if (angle <= -180f)
        {
            angle += 360f;
        }
        return angle;
    }

    /// <summary>
    /// The same angle in [0, 360).
    /// </summary>
    public static float ReviseAngle0To360(float angle)
    {
        angle %= 360f;
        if (angle < 0f)
        {
            angle += 360f;
        }
        if (angle >= 360f)
        {
            angle -= 360f;
        }
        return angle;
    }

    /// <summary>
    /// angle plus a multiple of 360 that lies within 180 of target, so a turn goes the short way.
    /// </summary>
    public static float ReviseAngleByTargetAngle(float angle, float target)
    {
        return target + ReviseAngle(angle - target);
    }
}
