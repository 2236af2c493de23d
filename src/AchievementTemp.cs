/// <summary>
/// An achievement with its progress in percent, for sorting the achievement list.
/// </summary>
public class AchievementTemp
{
    public int percent;
    public GameAchievement.AchievementItem item;
}
