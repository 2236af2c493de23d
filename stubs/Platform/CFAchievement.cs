// Stand-in for CFAchievement (the game's platform achievements bridge): prints the play count and scores it is given.
using UnityEngine;

public class CFAchievement
{
    private static readonly CFAchievement s_Instance = new CFAchievement();

    public static CFAchievement Instance
    {
        get { return s_Instance; }
    }

    public void SetTimes(int playTimes)
    {
        Engine.Print("[Achievements] play times " + playTimes);
    }

    public void SetPoints(int score, int bestScore)
    {
        Engine.Print("[Achievements] score " + score + ", best " + bestScore);
    }
}
