/*
 * Checks two small parts of the game inside the running scene. The first is statistics counters
 * that are saved to JSON and read back after a restart. The second is translation: filling format
 * arguments, falling back to the key itself when it is missing, and giving the same text in ja-JP
 * as in en-US for one food key.
 */
using Xunit;

public class PartsTests : SceneTest
{
    [Fact]
    public void StatisticsSurviveARestartThroughTheirJsonSave()
    {
        Statistics statistics = Data.statistics;
        statistics.AddPlayerTouch();
        statistics.AddPlayerTouch();
        statistics.AddPlayerMiss();
        statistics.AddFoodHit("hotpot_food_002");
        statistics.AddExt("rule1");
        // The counters survive the restart only because SaveData writes them to the save folder
        // that Restart reads from again.
        statistics.SaveData();

        Restart();
        statistics = Data.statistics;
        Assert.Equal(2, statistics.playerTouch);
        Assert.Equal(1, statistics.playerMiss);
        Assert.Equal(1, statistics.GetFoodHit("hotpot_food_002"));
        Assert.Equal(1, statistics.GetExt("rule1"));
    }

    [Fact]
    public void TranslationFillsItsArgumentsAndFallsBackToTheKey()
    {
        HELocalization localization = HESingleton<HELocalization>.Instance;
        // The argument "12" must replace the {0} placeholder in the text.
        Assert.Contains("12", localization.Translate("kGameOverShareExt", "12"));
        Assert.DoesNotContain("{0}", localization.Translate("kGameOverShareExt", "12"));
        Assert.Equal("kNoSuchKey", localization.Translate("kNoSuchKey"));

        localization.SetLanguage("ja-JP");
        // Translated switches to en-US, translates the key, then switches back, so the comparison
        // leaves ja-JP as the current language.
        Assert.Equal(Translated("en-US", "hotpot_food_001"), localization.Translate("hotpot_food_001"));
    }

    private static string Translated(string language, string key)
    {
        HELocalization localization = HESingleton<HELocalization>.Instance;
        string current = localization.GetCurrentLanguage();
        localization.SetLanguage(language);
        string text = localization.Translate(key);
        localization.SetLanguage(current);
        return text;
    }
}
