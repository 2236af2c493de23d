using UnityEngine;

/// <summary>
/// Global state of the round. Reset clears the per-round fields at every GameStart; the chopsticks,
/// the arm, the pot colour, the pot status and the pause (it follows Time.timeScale) stay as they are.
/// </summary>
public static class GameContext
{
    public static bool InGame = false;
    public static bool IsGamePause = false;
    public static bool InShowSpecialEffect = false;
    public static EChopStickStatus ChopStickStatus = EChopStickStatus.IDLE;
    public static ChopSticksController ChopSticksController;
    public static GameObject ArmContainer;
    // Only ever set to true by the code; it also ends a miss lunge, so it starts true.
    public static bool CanPickUpComplete = true;
    public static bool IsToGetFood = false;
    public static GameObject ToGetFoodTarget;
    public static bool HasFoodNearChopSticks = false;
    public static int GoldenDumplingRemainCount = 0;
    public static FoodColorToPot CurrentFoodPotColor;
    // Nothing writes it; MoveController moves food only while it is IDLE.
    public static EPotStauts PotStatus = EPotStauts.IDLE;

    public static void Reset()
    {
        InGame = false;
        InShowSpecialEffect = false;
        IsToGetFood = false;
        ToGetFoodTarget = null;
        HasFoodNearChopSticks = false;
        GoldenDumplingRemainCount = 0;
        ChopStickStatus = EChopStickStatus.IDLE;
        CanPickUpComplete = true;
    }
}
