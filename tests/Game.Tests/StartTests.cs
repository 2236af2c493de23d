/*
 * Checks the start of the game and what is saved: the best score written to prefs.json and read
 * back after a restart, the main menu and the food screen, and the sound toggle, whose off setting
 * stops music and sounds and survives a restart.
 */
using System.IO;
using Xunit;

public class StartTests : SceneTest
{
    [Fact]
    public void ANewBestScoreIsKeptAndReadBackByAFreshLoad()
    {
        // Resetting the round before adding points lets AddScore set the best score to exactly 7.
        Data.ResetData();
        Data.AddScore(7);
        Assert.Equal(7, Data.BestScore);
        // A file longer than two characters holds more than an empty JSON object, so the best
        // score was written out.
        Assert.True(File.ReadAllText(Path.Combine(m_SaveDir, "prefs.json")).Length > 2);

        Restart();
        Assert.Equal(7, Data.BestScore);
        Data.ResetData();
        Data.AddScore(3);
        // A lower score after the restart leaves the best score at 7.
        Assert.Equal(7, Data.BestScore);
    }

    [Fact]
    public void TheGameStartsOnTheMainMenuAndTheFoodScreenListsTheOwnedFoods()
    {
        Assert.Equal(UIDirector.UIType.MainMenuUI, Director.curUIType);
        Assert.Equal(0, Data.gold);
        string look = Host.Look();
        Assert.Contains("TopHead/ToggleSound: on", look);
        Assert.Contains("MainMenuUI/FoodImg: Mushrooms", look);

        Click("btnGoMenu");
        Host.Wait(1);
        Assert.Equal(UIDirector.UIType.SelectFoodUI, Director.curUIType);
        // A fresh save owns three foods out of all the foods listed in the food data.
        Assert.Contains("3/" + Data.foodData.foods.Length, Host.Look());

        Click("btn_back");
        Host.Wait(1);
        Assert.Equal(UIDirector.UIType.MainMenuUI, Director.curUIType);
    }

    [Fact]
    public void SoundOffSurvivesARestart()
    {
        Assert.Contains("BgMusic", Host.Look());
        Assert.True(Host.Toggle("ToggleSound", false));
        // One frame lets the toggle's handler apply the change before it is checked.
        Host.Frames(1);
        Assert.False(Data.EnableMusic);
        Assert.DoesNotContain("BgMusic", Host.Look());
        Host.Wait(1);
        // Clicking a button after sound is turned off must play no sounds.
        Click("btnCoinPlus");
        Assert.Contains("sounds: none", Host.Look());

        Restart();
        Assert.False(Data.EnableMusic);
        Assert.Contains("ToggleSound: off", Host.Look());
        Assert.DoesNotContain("BgMusic", Host.Look());
        Assert.True(Host.Toggle("ToggleSound", true));
        Host.Frames(1);
        Assert.True(Data.EnableMusic);
        Assert.Contains("BgMusic", Host.Look());
    }
}
