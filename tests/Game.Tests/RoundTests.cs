/*
 * Plays real rounds frame by frame. Until steps the engine at Host's frame time until a condition
 * holds or the time runs out. Idle, Aimed, Shown and Has are the conditions it waits on.
 * StartRound gives a seeded start and, unless guides are wanted, marks every guide as seen. Grab
 * waits for an aimed food and taps; Miss waits until nothing is aimed and taps. The tests cover
 * scoring, shining foods, misses and lives, game over, guides, pause, golden dumplings, red
 * packets, add-life foods, slow motion and keys.
 */
using System;
using UnityEngine;
using Xunit;

public class RoundTests : SceneTest
{
    private static LifeController Life
    {
        get { return HESingleton<LifeController>.Instance; }
    }

    private static FoodController Target
    {
        get { return GameContext.ToGetFoodTarget.GetComponent<FoodController>(); }
    }

    private static float SticksAngle
    {
        // The z rotation of the sticks. The pause test uses it to tell whether the sticks are
        // still swinging.
        get { return GameContext.ChopSticksController.transform.eulerAngles.z; }
    }

    private static bool Until(Func<bool> done, float seconds = 30)
    {
        // Allows 60 steps per second, so the default 30 seconds is at most 1800 steps. The
        // condition is checked once more after the loop, so the last step still counts.
        for (int i = 0; i < seconds * 60 && !done(); i++)
        {
            Engine.Step(Host.FrameTime);
        }
        return done();
    }

    private static bool Idle()
    {
        return GameContext.InGame && GameContext.ChopStickStatus == EChopStickStatus.IDLE;
    }

    private static bool Aimed()
    {
        // A tap grabs a food only at this moment: the round is idle, a food is aimed at, and that
        // food is floating up.
        return Idle() && GameContext.IsToGetFood && Target.IsFloatIdleUp();
    }

    private static bool Shown(UIDirector.UIType type)
    {
        // Looks up the UI object for the type and checks whether it is in the list of shown UIs.
        return Array.IndexOf(HEBaseUI.GetShownUIs(), Director.GetUI(type)) >= 0;
    }

    private static bool Has(EFoodType type)
    {
        return HESingleton<FoodGenerator>.Instance.Foods.Exists(f => f.GetComponent<FoodController>().FoodType == type);
    }

    /// <summary>A seeded new start; unless guides are wanted they count as seen, and the round runs with four foods.</summary>
    private void StartRound(bool guides = false, string start = "btnStart")
    {
        // Seeding before Restart makes each run of a test see the same foods.
        UnityEngine.Random.InitState(7);
        Restart();
        // Marking every guide as seen stops guide popups from pausing the round. When guides are
        // wanted, none are marked.
        foreach (GuideType guide in Enum.GetValues(typeof(GuideType)))
        {
            if (!guides)
            {
                Data.SetGuide(guide);
            }
        }
        // "B" is a key, not a button name, so it is pressed through Host.Key.
        if (start == "B")
        {
            Host.Key(start);
        }
        else
        {
            Click(start);
        }
        // When guides are shown, the guide popup pauses the round, so the wait is skipped.
        // Otherwise the round must have four foods and an aimed target.
        Assert.True(guides || Until(() => HESingleton<FoodGenerator>.Instance.Foods.Count == 4 && Aimed()));
    }

    private static FoodController Grab(Func<FoodController, bool> which)
    {
        // Allows 300 seconds because the wanted food may need many rises before it is the aimed
        // one.
        Assert.True(Until(() => Aimed() && which(Target), 300));
        // The food is kept before the tap, because the aim moves on to another food after the
        // grab.
        FoodController food = Target;
        Host.Tap();
        Assert.True(Until(Idle, 5));
        return food;
    }

    private static void Miss()
    {
        // Waits until the round is idle with nothing aimed, so the tap below is sure to miss.
        Assert.True(Until(() => Idle() && !GameContext.IsToGetFood));
        Host.Tap();
        // The sticks reaching IN_COMBINE within a second shows that the tap was taken.
        Assert.True(Until(() => GameContext.ChopStickStatus == EChopStickStatus.IN_COMBINE, 1));
    }

    [Fact]
    public void AnAimedTapGrabsTheFoodScoresAndANewOneRises()
    {
        StartRound();
        string look = Host.Look();
        Assert.Contains("aim: " + Target.name, look);
        Assert.Contains(Target.name + " " + Target.foodKey + " Normal floating", look);
        FoodController food = Grab(f => !f.IsShine);
        Assert.Equal(1, Data.Score);
        Host.Wait(1);
        // Unity's == reports a destroyed object as null, which shows the grabbed food was removed.
        Assert.True(food == null);
        Assert.Equal(4, HESingleton<FoodGenerator>.Instance.Foods.Count);
        Assert.Contains("InGameUI/Text_score: 1", Host.Look());
    }

    [Fact]
    public void AYummyFoodScoresFourUnderTheDeliciousBanner()
    {
        StartRound();
        Assert.True(Until(() => Aimed() && Target.IsShine, 300));
        Host.Tap();
        // A shining food is worth 4 points, and the banner shows while the effect lasts.
        Assert.True(Until(() => Data.Score == 4, 1));
        Assert.Contains("Delicious!", Host.Look());
        Host.Wait(2);
        Assert.False(GameContext.InShowSpecialEffect);
        Assert.DoesNotContain("Delicious!", Host.Look());
    }

    [Fact]
    public void AMissCostsALifeLaterAndTheSticksGoBackToIdle()
    {
        StartRound();
        Miss();
        Assert.Contains("Miss!", Host.Look());
        // At 0.35 seconds the sticks are already idle but the life is not yet lost. By 0.45
        // seconds it is gone.
        Host.Wait(0.35f);
        Assert.Equal(3, Life.LifeCount);
        Assert.Equal(EChopStickStatus.IDLE, GameContext.ChopStickStatus);
        Host.Wait(0.1f);
        Assert.Equal(2, Life.LifeCount);
        Assert.Equal(0, Data.Score);
    }

    [Fact]
    public void TheLastLifeEndsTheRoundWithOneGameOver()
    {
        StartRound();
        Grab(f => !f.IsShine);
        // Three lives end the round after three misses. The loop stops once the round is over, and
        // a pass whose 2-second wait fails taps nothing.
        for (int i = 0; i < 6 && GameContext.InGame; i++)
        {
            if (Until(() => Idle() && !GameContext.IsToGetFood, 2))
            {
                Host.Tap();
                Host.Wait(0.1f);
            }
        }
        Host.Wait(1);
        Assert.Equal(0, Life.LifeCount);
        Assert.False(GameContext.InGame);
        // Exactly one popup must be open at game over, and it is the revive popup.
        Assert.Equal(1, Director.popupCount);
        Assert.True(Shown(UIDirector.UIType.RevivePopup));
    }

    [Fact]
    public void AGuideShowsOnceEverPausesPlayAndResumesOnOk()
    {
        StartRound(true);
        Assert.True(Until(() => Shown(UIDirector.UIType.FirstPlayGamePopup), 2));
        Assert.Equal(0f, Time.timeScale);
        Assert.False(GameContext.InGame);
        Click("btnOk");
        Assert.True(Until(() => !Shown(UIDirector.UIType.FirstPlayGamePopup), 1));
        Assert.Equal(1f, Time.timeScale);
        Assert.True(GameContext.InGame);

        // The guide being seen is stored in the save, so after a restart the round starts with no
        // popup.
        Restart();
        Click("btnStart");
        Host.Wait(2);
        Assert.True(GameContext.InGame);
        Assert.Equal(0, Director.popupCount);
    }

    [Fact]
    public void PauseStopsTimeAndResumeRestartsIt()
    {
        StartRound();
        float angle = SticksAngle;
        Click("btnPause");
        Assert.True(Shown(UIDirector.UIType.PausePopup));
        Assert.Equal(0f, Time.timeScale);
        // A tap while paused must not move the sticks or change their state.
        Host.Tap();
        Host.Wait(1);
        Assert.Equal(angle, SticksAngle);
        Assert.Equal(EChopStickStatus.IDLE, GameContext.ChopStickStatus);

        Click("btn_startPause");
        Assert.False(Shown(UIDirector.UIType.PausePopup));
        Assert.Equal(1f, Time.timeScale);
        Host.Wait(0.5f);
        Assert.NotEqual(angle, SticksAngle);
    }

    [Fact]
    public void GoldenDumplingsComeAtTheScoreTargetAndTheirGoldOutlivesARestart()
    {
        StartRound();
        // Plain grabs add one point each until a golden dumpling is due, which the test expects at
        // a score of 5 to 7.
        for (int i = 0; i < 12 && GameContext.GoldenDumplingRemainCount == 0; i++)
        {
            Grab(f => !f.IsShine);
        }
        Assert.InRange(Data.Score, 5, 7);
        Assert.True(Until(() => Has(EFoodType.GoldenDumpling)));
        Grab(f => f.FoodType == EFoodType.GoldenDumpling);
        // From a fresh save, grabbing the golden dumpling gives exactly 5 gold.
        Assert.Equal(5, Data.gold);

        Restart();
        Assert.Equal(5, Data.gold);
    }

    [Fact]
    public void PastTwentyARedPacketGivesSixToTenGold()
    {
        StartRound();
        // Raises the score directly, without playing, until it is at least 20 and a dumpling
        // reward is due.
        while (Data.Score < 20 || GameContext.GoldenDumplingRemainCount == 0)
        {
            Data.AddScore(1);
        }
        Assert.True(Until(() => Has(EFoodType.RedPacket)));
        // Past a score of 20 a red packet comes instead of a golden dumpling.
        Assert.False(Has(EFoodType.GoldenDumpling));
        Grab(f => f.FoodType == EFoodType.RedPacket);
        Assert.InRange(Data.gold, 6, 10);
    }

    [Fact]
    public void AnAddLifeFoodFollowsAMissAndLivesStayAtMostThree()
    {
        StartRound();
        Miss();
        // After a miss, the game sets a flag to produce an add-life food within six seconds.
        Assert.True(Until(() => HESingleton<GameManager>.Instance.IsToProduceAddLifeFood, 6));
        Assert.Equal(2, Life.LifeCount);
        Assert.True(Until(() => Has(EFoodType.AddLifeFood)));
        Grab(f => f.FoodType == EFoodType.AddLifeFood);
        Assert.Equal(3, Life.LifeCount);
        // AddLife at full lives still returns 3, so lives never go above three.
        Assert.Equal(3, Life.AddLife());
    }

    [Fact]
    public void SlowMotionNeverLeavesTheGameSlowed()
    {
        StartRound();
        bool slowed = false;
        // Grabs up to 40 foods until one of them starts slow motion. After every grab, time must
        // be back at full speed and slow motion must be over.
        for (int i = 0; i < 40 && !slowed; i++)
        {
            Assert.True(Until(Aimed));
            Host.Tap();
            slowed = HESingleton<SlowMotionManager>.Instance.InSlowMotion;
            Assert.True(Until(Idle, 5));
            Assert.Equal(1f, Time.timeScale);
            Assert.False(HESingleton<SlowMotionManager>.Instance.InSlowMotion);
        }
        Assert.True(slowed);
    }

    [Fact]
    public void EscapeTheBackgroundAndTheKeysPauseResumeAndRestart()
    {
        // Escape on the food screen goes back to the main menu. Escape on the main menu quits.
        Click("btnGoMenu");
        Host.Wait(1);
        Host.Key("Escape");
        Host.Wait(1);
        Assert.Equal(UIDirector.UIType.MainMenuUI, Director.curUIType);
        Host.Key("Escape");
        Assert.Contains("[Quit]", Printed);

        StartRound();
        // The test expects 20 grabs to bring FloatMinusTime to 1. After R restarts the round, one
        // grab must leave it at 0.
        for (int i = 0; i < 20; i++)
        {
            Grab(f => !f.IsShine);
        }
        Assert.Equal(1f, HESingleton<GameManager>.Instance.FloatMinusTime);
        Host.Key("Escape");
        Assert.True(Shown(UIDirector.UIType.PausePopup));
        Host.Key("Escape");
        Assert.False(Shown(UIDirector.UIType.PausePopup));
        // Host.Pause is expected to open the pause popup and stop time.
        Host.Pause();
        Assert.True(Shown(UIDirector.UIType.PausePopup));
        Assert.Equal(0f, Time.timeScale);

        // R restarts the round at a score of 0, but the pause popup stays until it is resumed.
        Host.Key("R");
        Assert.Equal(0, Data.Score);
        Click("btn_startPause");
        Assert.Equal(0, Director.popupCount);
        Assert.True(Until(Aimed, 5));
        // The restarted round counts its picks from none.
        Host.Tap();
        Assert.True(Until(Idle, 5));
        Assert.Equal(0f, HESingleton<GameManager>.Instance.FloatMinusTime);

        // A stops time and S starts it again, and the round is still running afterwards.
        Host.Key("A");
        Assert.Equal(0f, Time.timeScale);
        Host.Key("S");
        Assert.Equal(1f, Time.timeScale);
        Assert.True(GameContext.InGame);
    }

    [Fact]
    public void KeyBStartsARoundBehindTheMainMenuThatCountsMisses()
    {
        // Key B starts a round while the main menu stays the current UI, and a miss there still
        // costs a life.
        StartRound(false, "B");
        Assert.Equal(UIDirector.UIType.MainMenuUI, Director.curUIType);
        Miss();
        Host.Wait(0.5f);
        Assert.Equal(2, Life.LifeCount);
        Assert.Equal(EChopStickStatus.IDLE, GameContext.ChopStickStatus);
    }
}
