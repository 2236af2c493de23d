// Stand-in for HEGameKit (the game's leaderboard bridge, Game Center / Google Play Games): prints what it is asked.
using System.Globalization;
using UnityEngine;

public static class HEGameKit
{
    public static void InitGameKitModel(object loginCallback)
    {
    }

    public static void ReportScore(int score, string leaderboardId)
    {
        Engine.Print("[GameKit] report score " + score.ToString(CultureInfo.InvariantCulture) + " to " + leaderboardId);
    }

    public static void ShowLeaderboard()
    {
        Engine.Print("[GameKit] leaderboard");
    }
}
