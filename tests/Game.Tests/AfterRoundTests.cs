/*
 * xUnit tests that drive what follows a round through the SceneTest host. A round is played to its
 * end, then the revive, rating, achievement, game-over, gift and gacha screens are clicked
 * through. Each step is checked by shown labels, open popups, printed output and saved data.
 * PlayRound and ToGameOver move the scene from the menu or a replay to the end of a round and on
 * to the game-over screen. Most tests chain these helpers, so each assertion depends on the screen
 * the previous steps left up.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using UI = UIDirector.UIType;

public class AfterRoundTests : SceneTest
{
    // Before SceneTest builds the scene, so a session draws the same numbers.
    private readonly bool m_Seeded = Seed();

    /// <summary>
    /// Called from a field initializer because C# runs those before the base SceneTest constructor;
    /// a statement in this class's constructor would run only after the scene exists. The returned
    /// bool only gives the initializer something to store.
    /// </summary>
    private static bool Seed()
    {
        UnityEngine.Random.InitState(7);
        return true;
    }

    private static LocalDataManager Local
    {
        get { return LocalDataManager.Instance; }
    }

    // Taps while the sticks aim at nothing until the last life is gone, each miss landing before the
    // next tap; adds the score once.
    private static void PlayRound(int score = 0)
    {
        // Only the main menu needs btnStart; callers coming from game-over have already pressed
        // btnReplay.
        if (Director.curUIType == UI.MainMenuUI)
        {
            Click("btnStart");
        }
        Host.Wait(1);
        // The loop stops once the game has ended and no life is left, so it also passes through
        // the btnOk dialogs between lives. The limit of 300 passes of at least 0.5 s each bounds a
        // stuck round.
        for (int i = 0; i < 300 && (GameContext.InGame || HESingleton<LifeController>.Instance.LifeCount > 0); i++)
        {
            // When btnOk was clicked, this pass only waits. The score is added on the first pass
            // that finds the game running and is then zeroed, so a round's score is added once.
            if (!Host.Click("btnOk") && GameContext.InGame)
            {
                Data.AddScore(score);
                score = 0;
                // A tap is sent only while the sticks are idle and not fetching food, so it never
                // lands on a move already under way.
                if (!GameContext.IsToGetFood && GameContext.ChopStickStatus == EChopStickStatus.IDLE)
                {
                    Host.Tap();
                    Host.Wait(0.5f);
                }
            }
            Host.Wait(0.5f);
        }
    }

    private static void ToGameOver()
    {
        // Up to ten passes, each pressing the first of the three close buttons that can be clicked
        // and then waiting 1.5 s, clear the popups stacked after a round; the assert fails if
        // game-over is still not current.
        for (int i = 0; i < 10 && Director.curUIType != UI.GameOverUI; i++)
        {
            if (!Host.Click("Btn_close") && !Host.Click("Button03"))
            {
                Host.Click("btnClose");
            }
            Host.Wait(1.5f);
        }
        Assert.Equal(UI.GameOverUI, Director.curUIType);
    }

    private static bool Shows(UI type)
    {
        return HEBaseUI.GetShownUIs().Contains(Director.GetUI(type));
    }

    // The text of that name in the top-most shown UI that has one.
    private static string Label(string name)
    {
        // Shown UIs are searched from the end of the list, the first Text with exactly that name
        // wins, and null results when none matches, which makes an Assert.Equal against it fail.
        Text text = HEBaseUI.GetShownUIs().Reverse().SelectMany(ui => ui.GetComponentsInChildren<Text>()).FirstOrDefault(t => t.name == name);
        return text != null ? text.text : null;
    }

    private static bool Active(string name)
    {
        return GameObject.Find(name) != null;
    }

    [Fact]
    public void ReviveCountsDownAndRevivesWithOneLifeOnceARound()
    {
        // A score of 20 ends the round on the revive popup, whose countdown reads 5 and then 4 a
        // second later.
        PlayRound(20);
        Assert.Equal("5", Label("CutdownLabel"));
        Host.Wait(1);
        Assert.Equal("4", Label("CutdownLabel"));

        Click("ReviveBtn");
        Host.Wait(0.5f);
        Assert.Contains("[Ads] video shown", Printed);
        Assert.True(GameContext.InGame);
        Assert.Equal(1, HESingleton<LifeController>.Instance.LifeCount);

        // Revive is offered once a round, so after losing the revived life the flow goes straight
        // on to the rating popup.
        PlayRound();
        Assert.False(Shows(UI.RevivePopup));
        Assert.True(Shows(UI.AppraisePopup));
    }

    [Fact]
    public void AppraiseAfterAScoreOver8AndAgainAfterANewBestOnALaterDay()
    {
        // 9 is the smallest whole score over 8. The 5 s wait lets the revive countdown, which
        // starts at 5, run out before the rating popup is checked.
        PlayRound(9);
        Host.Wait(5);
        Assert.True(Shows(UI.AppraisePopup));
        Assert.True(Host.Key("Escape"));
        Host.Wait(1);
        Assert.Equal(UI.GameOverUI, Director.curUIType);

        Click("btnReplay");
        // A new best on the same day does not show the rating popup again, so the show count stays
        // 1.
        PlayRound(Data.BestScore + 1);
        ToGameOver();
        Assert.Equal(1, Local.GetAppraiseShowTimes());

        // Moving the last show time a day back makes the next new best show the popup again.
        // Button01 then opens the store page and marks the game as rated.
        Local.SetAppraiseShowTime(DateTime.Now.AddDays(-1).Ticks);
        Click("btnReplay");
        PlayRound(Data.BestScore + 1);
        Host.Wait(5);
        Click("Button01");
        Host.Wait(1);
        Assert.Contains("[OpenURL] https://play.google.com/store/apps/", Printed);
        Assert.True(Local.GetAppraised());
        Assert.Equal(UI.GameOverUI, Director.curUIType);
    }

    [Fact]
    public void EachNewAchievementShowsItsNameThenTheGameOverScreen()
    {
        // Rated is set so no rating popup sits between the achievement popups. With the play count
        // at 4, this round's end unlocks [Regular].
        Local.SetPlayTimes(4);
        Local.SetAppraised(true);
        PlayRound(10);
        // Btn_close dismisses the revive popup. Each btnClose or Escape then takes down one
        // achievement popup, newest name first, until game-over is current.
        Click("Btn_close");
        Host.Wait(1);
        Assert.Equal("[Regular]", Label("Desc"));
        Click("btnClose");
        Host.Wait(1.5f);
        Assert.Equal("[Good Start]", Label("Desc"));
        Host.Key("Escape");
        Host.Wait(1.5f);
        Assert.False(Shows(UI.NewAchievementPopup));
        Assert.Equal(UI.GameOverUI, Director.curUIType);
    }

    [Fact]
    public void GameOverShowsScoreBestTipGiftAndVideoButton()
    {
        PlayRound(20);
        ToGameOver();
        Assert.Equal(Data.Score.ToString(), Label("LabelScore"));
        Assert.Equal(Data.BestScore.ToString(), Label("LabelBestScore"));
        Assert.True(Active("NewHigest"));
        // The tip is drawn from a set, so either of these two may appear.
        Assert.Contains(Label("DieTip"), new[] { "You are getting the hang of it.", "Yummy foods are worth 4 points." });
        Assert.True(Active("OpenGiftSign"));
        Assert.False(Active("btnGoGacha"));
        Assert.True(Active("btnGoMenu"));
        Assert.True(GameObject.Find("btnWatchAD").GetComponent<Button>().interactable);

        Data.AddGold(100);
        Data.foodData.UnLock100Food();
        Click("btnReplay");
        PlayRound();
        ToGameOver();
        // The second round scores 0, which is not over the best of 20, so the new-best mark is
        // gone.
        Assert.False(Active("NewHigest"));
        Assert.False(Active("btnGoGacha"));
        Assert.True(Active("btnGoMenu"));
    }

    [Fact]
    public void GiftPaysOnceThenCountsDownAndPauseSchedulesNotifications()
    {
        PlayRound();
        ToGameOver();
        // The first gift pays a fixed 100.
        Click("btnGift");
        Host.Wait(1);
        Assert.Equal("+100", Label("GoldLabel"));
        Click("BntClose");
        Host.Wait(0.5f);
        // Host.Click's result is ignored, so this step passes whether or not a second window is
        // still up.
        Host.Click("BntClose");
        Host.Wait(1);
        Assert.Equal(100, Data.gold);
        Assert.False(Shows(UI.GiftUI));
        string left = Label("OpenGiftCutdown");
        // The wait is three minutes, and one second may tick between paying and reading, so either
        // value is accepted; a second later the label must read exactly one less.
        Assert.Contains(left, new[] { "00:03:00", "00:02:59" });
        Host.Wait(1);
        Assert.Equal(left == "00:03:00" ? "00:02:59" : "00:02:58", Label("OpenGiftCutdown"));
        Assert.False(Host.Click("btnGift"));

        // Pausing prints two scheduled notifications: the come-back one with 20 and repeat, and
        // the gift-ready one with its wait. Resuming clears them.
        Host.Pause();
        Assert.Contains("Come back for a bite. | 20 | repeat", Printed);
        Assert.Contains("Your gift is ready. Come and open it! | ", Printed);
        Host.Resume();
        Assert.EndsWith("[Notification] cleared" + Environment.NewLine, Printed);

        // Gold is saved across a restart. Moving the open time a day back makes the gift ready
        // again, and any later gift is drawn between 80 and 120.
        Restart();
        Assert.Equal(100, Data.gold);
        Local.SetOpenGiftTime(DateTime.Now.AddDays(-1).Ticks);
        PlayRound();
        ToGameOver();
        Click("btnGift");
        Host.Wait(1);
        int gift = int.Parse(Label("GoldLabel"));
        Assert.InRange(gift, 80, 120);
        Click("BntClose");
        Host.Wait(2);
        Assert.Equal(100 + gift, Data.gold);
    }

    [Fact]
    public void GachaPays100AndShowsTheFoodNewOrDuplicate()
    {
        Data.AddGold(300);
        // A counter of 3 makes the next draw a locked food, so the count of owned foods grows by
        // one.
        Local.SetGachaUnlockFoodTimes(3);
        PlayRound();
        ToGameOver();
        int owned = Data.foodData.myFoods.Count;
        Click("btnGoGacha");
        // The 100 is taken at once, and the button no longer takes a click while the draw runs.
        Assert.False(Host.Click("btnGoGacha"));
        Assert.Equal(200, Data.gold);
        Host.Wait(3);
        Assert.Equal(owned + 1, Data.foodData.myFoods.Count);
        // The new food is appended, so it sits at index owned, and a new food resets the counter
        // to 0.
        Assert.Equal(HESingleton<HELocalization>.Instance.Translate(Data.foodData.myFoods[owned]), Label("FoodName"));
        Assert.True(Active("NewSign") || Active("NewRareSign"));
        Assert.Equal(0, Data.GetGachaUnlockFoodTimes());
        Click("btnBack");
        Host.Wait(1.5f);
        Assert.False(Shows(UI.NewFoodPopup));

        // With every food unlocked both draws are duplicates: each costs 100, leaving 0 gold, and
        // adds one to the counter, giving 2. btnAgain then cannot be clicked.
        Data.foodData.UnLock100Food();
        Click("btnGoGacha");
        Host.Wait(3);
        Click("btnAgain");
        Host.Wait(4);
        Assert.Equal(0, Data.gold);
        Assert.False(Active("NewSign") || Active("NewRareSign"));
        Assert.Equal(2, Data.GetGachaUnlockFoodTimes());
        Assert.False(Host.Click("btnAgain"));
        Click("btnPlay");
        Host.Wait(1.5f);
        Assert.True(GameContext.InGame);
    }

    [Fact]
    public void WatchAdPays88AndTheOtherButtonsLeadOn()
    {
        PlayRound();
        ToGameOver();
        // Each ad pays 88; after two, 176 is enough for a 100 gold draw, so the gacha button
        // appears.
        Click("btnWatchAD");
        Assert.Equal(88, Data.gold);
        Assert.False(Active("btnGoGacha"));
        Click("btnWatchAD");
        Assert.Equal(176, Data.gold);
        Assert.True(Active("btnGoGacha"));
        Click("btnRanking");
        Assert.Contains("[GameKit] leaderboard", Printed);
        Click("btnShare");
        Assert.Contains("I scored " + Data.Score + " points", Printed);

        Click("btnReplay");
        Host.Wait(1);
        Assert.Equal(UI.InGameUI, Director.curUIType);
        Assert.Equal(3, HESingleton<LifeController>.Instance.LifeCount);
        PlayRound();
        ToGameOver();
        Click("btnHome");
        // A tap while the screen leaves does not undo the way home.
        Click("btnRanking");
        Host.Wait(1);
        Assert.Equal(UI.MainMenuUI, Director.curUIType);
    }

    // Each row's name when complete, else its percent.
    private static List<string> AchievementRows(out int newMarks)
    {
        AchievementListItem[] items = Director.GetUI(UI.GameAchievementUI).GetComponentsInChildren<AchievementListItem>();
        // Counts rows whose NewSign child is active. The row text is the last Text that is not
        // ConditionDesc, which depends on the order of the row's children.
        newMarks = items.Count(item => item.transform.Find("NewSign").gameObject.activeSelf);
        return items.Select(item => item.GetComponentsInChildren<Text>().Last(t => t.name != "ConditionDesc").text).ToList();
    }

    [Fact]
    public void AchievementListShowsTheNewestFirstMarkedNewOnce()
    {
        // The first round scores 0; the replayed round of 10 unlocks [Good Start], and [Regular]
        // follows from the play count.
        Local.SetPlayTimes(4);
        Local.SetAppraised(true);
        PlayRound();
        ToGameOver();
        Click("btnReplay");
        PlayRound(10);
        Click("Btn_close");
        Host.Wait(1);
        Assert.Equal("[Good Start]", Label("Desc"));
        Click("btnShare");
        Assert.Contains("[Share] I unlocked the achievement [Good Start] in Hot Pot!", Printed);
        Click("btnGoMenu");
        Host.Wait(1.5f);
        Assert.Equal(UI.GameAchievementUI, Director.curUIType);
        Assert.Equal("2/12", Label("AchievementInfoLabel"));
        Click("btn_share");
        Assert.Contains("[Share] I have unlocked 2 achievements", Printed);
        int newMarks;
        List<string> rows = AchievementRows(out newMarks);
        Assert.Equal(new[] { "[Good Start]", "[Regular]" }, rows.GetRange(0, 2));
        Assert.Equal(2, newMarks);
        // The ten rows after the two complete ones are percents, which must be in descending
        // order.
        List<int> percents = rows.GetRange(2, 10).ConvertAll(r => int.Parse(r.TrimEnd('%')));
        Assert.Equal(percents.OrderByDescending(p => p), percents);

        Click("btn_back");
        Host.Wait(1);
        Assert.Equal(UI.MainMenuUI, Director.curUIType);
        PlayRound();
        ToGameOver();
        Click("btnAchievement");
        Host.Wait(1.5f);
        rows = AchievementRows(out newMarks);
        // After a third round [Classic Taste] leads the list and is the only one still marked new,
        // so the earlier two lose their mark once seen.
        Assert.Equal(new[] { "[Classic Taste]", "[Good Start]", "[Regular]" }, rows.GetRange(0, 3));
        Assert.Equal(1, newMarks);
        Assert.Equal("3/12", Label("AchievementInfoLabel"));
        Click("btn_back");
        Host.Wait(1);
        Assert.Equal(UI.GameOverUI, Director.curUIType);
    }

    [Fact]
    public void GiftWaitsFollowTheOpenCountAndTheNotificationComesWhenReady()
    {
        GiftData gift = Data.giftData;
        Local.SetResetGiftDataTime(DateTime.Now.Ticks);
        Assert.True(gift.CanGetGift());
        // After one open 60 s ago the wait is the three-minute 180 s minus 60, which gives 120 s.
        // A second may pass while reading, hence 119 to 120.
        Local.SetOpenGiftTimes(1);
        Local.SetOpenGiftTime(DateTime.Now.AddSeconds(-60).Ticks);
        Assert.False(gift.CanGetGift());
        Assert.InRange(gift.GetNextOpenLeftTime(), 119, 120);
        Assert.InRange(gift.GetNextNotificationDuration(), 119, 120);
        Local.SetOpenGiftTimes(2);
        // Two opens wait 300 s. The same count waits 1800 s once the first play was two days ago,
        // and nine opens then wait 21600 s.
        Assert.Equal(300, gift.GetNextOpenDuration());
        Local.SetFirstPlayTime(DateTime.Now.AddDays(-2).Ticks);
        Assert.Equal(1800, gift.GetNextOpenDuration());
        Local.SetOpenGiftTimes(9);
        Assert.Equal(21600, gift.GetNextOpenDuration());
    }

    [Fact]
    public void GachaGuaranteesALockedFoodAfter3DuplicatesAndDrawsWithNoneLocked()
    {
        Local.SetGachaUnlockFoodTimes(3);
        // Thirty draws in a row must each give a locked food while the counter is 3.
        for (int i = 0; i < 30; i++)
        {
            Assert.False(Data.foodData.IsUnlock(Data.gachaData.GetGachaFoodKey()));
        }
        Data.foodData.UnLock100Food();
        // With nothing locked, a draw still gives a key, and it is one already unlocked.
        Assert.True(Data.foodData.IsUnlock(Data.gachaData.GetGachaFoodKey()));
    }
}
