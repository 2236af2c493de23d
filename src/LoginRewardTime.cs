using System;

/// <summary>
/// One login-reward window of the day, in hours: [from, end).
/// </summary>
[Serializable]
public class LoginRewardTime
{
    public int from;
    public int end;
}
