// Stand-in for CFAchievement (the game's platform achievements bridge): accepts the play count and scores silently.
public class CFAchievement
{
    private static readonly CFAchievement s_Instance = new CFAchievement();

    public static CFAchievement Instance
    {
        get { return s_Instance; }
    }

    public void SetTimes(int playTimes)
    {
    }

    public void SetPoints(int score, int bestScore)
    {
    }
}
