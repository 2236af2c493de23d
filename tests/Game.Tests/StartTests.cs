using System.IO;
using Xunit;

public class StartTests : SceneTest
{
    [Fact]
    public void ANewBestScoreIsKeptAndReadBackByAFreshLoad()
    {
        Data.ResetData();
        Data.AddScore(7);
        Assert.Equal(7, Data.BestScore);
        Assert.True(File.ReadAllText(Path.Combine(m_SaveDir, "prefs.json")).Length > 2);

        Restart();
        Assert.Equal(7, Data.BestScore);
        Data.ResetData();
        Data.AddScore(3);
        Assert.Equal(7, Data.BestScore);
    }

    [Fact]
    public void TheGameStartsOnTheMainMenuAndTheFoodScreenListsTheOwnedFoods()
    {
        Assert.Equal(UIDirector.UIType.MainMenuUI, Director.curUIType);
        Assert.Equal(0, Data.gold);

        Click("btnGoMenu");
        Host.Wait(1);
        Assert.Equal(UIDirector.UIType.SelectFoodUI, Director.curUIType);
        Assert.Contains("3/" + Data.foodData.foods.Length, Host.Look());

        Click("btn_back");
        Host.Wait(1);
        Assert.Equal(UIDirector.UIType.MainMenuUI, Director.curUIType);
    }

    [Fact]
    public void SoundOffSurvivesARestart()
    {
        Assert.True(Host.Toggle("ToggleSound", false));
        Assert.False(Data.EnableMusic);
        Host.Wait(1);
        Click("btnCoinPlus");
        Assert.Contains("sounds: none", Host.Look());

        Restart();
        Assert.False(Data.EnableMusic);
        Assert.True(Host.Toggle("ToggleSound", true));
        Assert.True(Data.EnableMusic);
    }
}
