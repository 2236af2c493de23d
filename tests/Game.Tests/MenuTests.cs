/*
 * xUnit tests of the main menu and its screens, driven through the SceneTest host: food and pot
 * selection, the login reward, the shop, sharing, language and what survives a restart. Screens
 * are checked by Host.Look, which gives lines of "UI/name: text" and a "popups:" line, and by
 * printed output. Reflection sets the menu's reward windows, then calls SetLoginReward to apply
 * them. Reflection also calls a UI's private PaymentComplete to stand for a paid purchase; without
 * it every purchase is unpaid.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class MenuTests : SceneTest
{
    /// <summary>
    /// A food that starts locked: a new game owns three foods, and claiming the login reward
    /// unlocks this one.
    /// </summary>
    private const string Mushrooms = "hotpot_food_004";

    /// <summary>
    /// The main menu's reward windows (hour pairs from, end) as its serialized field holds them; the
    /// menu is then refreshed as when it is shown.
    /// </summary>
    private static void RewardWindows(params int[] hours)
    {
        // Each pair of hours is one window, and a trailing odd hour is dropped. Since the current
        // hour is 0 to 23, the pair (0, 24) always holds it and (24, 24) never does.
        LoginRewardTime[] times = new LoginRewardTime[hours.Length / 2];
        for (int i = 0; i < times.Length; i++)
        {
            times[i] = new LoginRewardTime { from = hours[2 * i], end = hours[2 * i + 1] };
        }
        MainMenuUI menu = (MainMenuUI)Director.GetUI(UIDirector.UIType.MainMenuUI);
        // GetField finds the private instance field by the name as written; a renamed field would
        // make this throw.
        typeof(MainMenuUI).GetField("m_ReardTimes", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(menu, times);
        menu.SetLoginReward();
    }

    /// <summary>The billing answer "paid" for a product, as only a test's own call may give it.</summary>
    private static void Paid(UIDirector.UIType ui, string product)
    {
        object target = Director.GetUI(ui);
        // Calls the private PaymentComplete(bool, string) with true, as a successful billing
        // answer for that product would.
        target.GetType().GetMethod("PaymentComplete", BindingFlags.NonPublic | BindingFlags.Instance)
            .Invoke(target, new object[] { true, product });
    }

    private static string[] FoodKeysInPot()
    {
        // Only Normal foods are kept, and each key is listed once however many pieces are in the
        // pot.
        return UnityEngine.Object.FindObjectsOfType<FoodController>()
            .Where(f => f.FoodType == EFoodType.Normal).Select(f => f.foodKey).Distinct().ToArray();
    }

    private static void PlayFromFoodScreen()
    {
        Click("btn_startMenu");
        Host.Wait(1);
        Click("btnOk");
        // The 3 s wait gives the round time to spawn food before the pot is inspected.
        Host.Wait(3);
    }

    [Fact]
    public void FoodTogglesSelectAndTheLastCannotBeUnselectedAndTheRoundSpawnsOnlyThose()
    {
        Data.foodData.UnlockFood(Mushrooms);
        Click("btnGoMenu");
        Host.Wait(1);
        string look = Host.Look();
        // With four foods owned, Mushrooms is listed before Potato Slices and the count reads
        // 4/12.
        Assert.InRange(look.IndexOf("FoodName: Mushrooms"), 0, look.IndexOf("FoodName: Potato Slices"));
        Assert.Contains("FoodSelectUI/CountTip: 4/12", look);
        Assert.True(Host.Toggle("Tofu", false));
        Assert.True(Host.Toggle("Beef Slices", false));
        Assert.True(Host.Toggle("Potato Slices", false));
        // Unselecting three foods leaves only hotpot_food_003, and every normal food spawned is of
        // that key.
        Assert.Equal(new[] { "hotpot_food_003" }, Data.foodData.selectFoods);

        PlayFromFoodScreen();
        Assert.Equal(new[] { "hotpot_food_003" }, FoodKeysInPot());
    }

    [Fact]
    public void PotTabKeepsAnUnlockedPotAndLocksTheOthers()
    {
        Data.foodData.UnlockFood(Mushrooms);
        Data.foodData.UnlockFood("hotpot_food_005");
        Click("btnGoMenu");
        Host.Wait(1);
        Click("TabPotBtn");
        Host.Wait(1);
        // The Spicy Pot toggle fails because that pot is locked. Mushroom Pot can be chosen once
        // the two foods are unlocked.
        Assert.False(Host.Toggle("Spicy Pot", true));
        Assert.True(Host.Toggle("Mushroom Pot", true));
        Assert.Equal("hotpot_pot_002", Data.GetSelectedPotKey());

        Click("TabFoodBtn");
        PlayFromFoodScreen();
        Assert.Contains("pot: Pot002(Clone)", Host.Look());
        FoodColorToPot tint = Data.potData.GetPot("hotpot_pot_002").foodColorToPot;
        FoodController food = UnityEngine.Object.FindObjectsOfType<FoodController>().First();
        // Spawned food takes the pot's tint: the first child's reflection sprite carries the pot's
        // waterWaveColor.
        Assert.Equal(tint.waterWaveColor, food.transform.GetChild(0).Find("reflection").GetComponent<SpriteRenderer>().color);
    }

    [Fact]
    public void BuyingTheSpecialFoodUnpaidUnlocksNothing()
    {
        Click("btnGoMenu");
        Host.Wait(1);
        Click("BuySpecailBtn");
        Host.Wait(1);
        Assert.Contains("[Billing] request hotpot_iap006: not paid", Printed);
        Assert.False(Data.foodData.IsSpecailFoodUnLock());
        Assert.Contains("popups: none", Host.Look());
    }

    [Fact]
    public void TheLoginRewardIsClaimedInsideAWindowOnlyOnce()
    {
        // The first window holds any hour, so the reward is claimed. Afterwards the label shows
        // the empty 24:00-24:00 window as the next one.
        RewardWindows(0, 24, 24, 24);
        Click("btnBonus");
        Host.Wait(1);
        Assert.True(Data.foodData.IsUnlock(Mushrooms));
        Assert.Contains("popups: NewFoodPopup", Host.Look());
        Assert.Contains("NewFoodPopup/NewSign: New!", Host.Look());

        Click("btnClose");
        Host.Wait(1);
        Assert.Contains("MainMenuUI/TimeLabel: 24:00-24:00", Host.Look());
        Click("btnBonus");
        Host.Wait(1);
        Assert.Contains("popups: LoginRewardPopup", Host.Look());
        // A second tap outside a window only opens the popup, so four foods remain.
        Assert.Equal(4, Data.foodData.myFoods.Count);
    }

    [Fact]
    public void OutsideAWindowTheRewardShowsItsHoursInAPopup()
    {
        RewardWindows(24, 24);
        Click("btnBonus");
        Host.Wait(1);
        string look = Host.Look();
        Assert.Contains("popups: LoginRewardPopup", look);
        Assert.Contains("LoginRewardPopup/TimeLabel: 24:00-24:00", look);
        Assert.False(Data.foodData.IsUnlock(Mushrooms));
        // While the popup is up, btnStart cannot be clicked.
        Assert.False(Host.Click("btnStart"));

        Click("btnClose");
        Host.Wait(1);
        Assert.Contains("popups: none", Host.Look());
    }

    [Fact]
    public void ShopPurchasesUnpaidGiveNothing()
    {
        Click("btnCoinPlus");
        Host.Wait(1);
        Assert.Contains("popups: ShopUI", Host.Look());
        // All four purchases run unpaid, so no gold or food is added.
        foreach (string button in new[] { "btnBuy01", "btnBuy02", "btnBuy03", "btnBuy04" })
        {
            Click(button);
        }
        Host.Wait(1);
        Assert.Equal(0, Data.gold);
        Assert.Equal(3, Data.foodData.myFoods.Count);
        Assert.Contains("[Billing] request hotpot_iap004: not paid", Printed);

        Click("btnBack");
        Host.Wait(1);
        Assert.Contains("popups: none", Host.Look());
    }

    [Fact]
    public void SharingWritesTheImageUnderTheDataFolderAndPrintsTheShare()
    {
        string image = Path.Combine(m_SaveDir, ShareManager.globalShareName);
        Click("btnGoMenu");
        Host.Wait(1);
        Click("btn_share");
        Assert.True(File.Exists(image));
        Assert.Contains("[Share] I have collected 3 foods in Hot Pot! Come and eat with me. | " + image, Printed);

        Click("btn_back");
        Host.Wait(1);
        // The first window (0, 0) is empty and the second holds the whole day. The share text is
        // printed by the btnBonus click itself, before any wait.
        RewardWindows(0, 0, 0, 24);
        Click("btnBonus");
        Assert.Contains("[Share] I picked up a free food in Hot Pot today! | " + image, Printed);
        Host.Wait(4);
        Assert.Contains("popups: NewFoodPopup", Host.Look());
        Click("btnShare");
        Assert.Contains("Mushrooms", Printed.Substring(Printed.LastIndexOf("[Share]")));
    }

    [Fact]
    public void InSimplifiedChineseTextsAreChineseTheWechatPathIsTakenAndTheLinkIsSina()
    {
        // The variable is set before Restart so the rebuilt scene starts in Simplified Chinese.
        // There the login share uses the WeChat image name and prints an empty message.
        Environment.SetEnvironmentVariable("HOTPOT_LANGUAGE", "ChineseSimplified");
        Restart();
        Click("btnGoMenu");
        Host.Wait(1);
        Assert.Contains("FoodSelectUI/FoodName: 豆腐", Host.Look());
        Click("btn_share");
        Host.Wait(1);
        string image = Path.Combine(m_SaveDir, ShareManager.wechatLoginShareName);
        Assert.True(File.Exists(image));
        Assert.Contains("[Share]  | " + image, Printed);

        Director.ShowPopup(UIDirector.UIType.AppraisePopup);
        Host.Wait(1);
        Click("Button02");
        Assert.Contains("[OpenURL] " + AppConfig.SinaUrl, Printed);
        Assert.True(LocalDataManager.Instance.GetAppraised());
    }

    [Fact]
    public void MoreGamesOpensTheDeveloperPageWithoutAPromotion()
    {
        Click("btnHE");
        Host.Wait(1);
        Assert.Contains("[OpenURL] https://play.google.com/store/apps/developer?id=Example+Studio", Printed);
        Assert.Contains("popups: none", Host.Look());
    }

    [Fact]
    public void PaidPurchasesGiveWhatEachProductPromises()
    {
        Click("btnGoMenu");
        Host.Wait(1);
        Paid(UIDirector.UIType.SelectFoodUI, "hotpot_iap006");
        Host.Wait(1);
        Assert.True(Data.foodData.IsSpecailFoodUnLock());
        Assert.Contains("popups: BuySpecailPopup", Host.Look());
        Click("btnShare");
        Assert.Contains("[Share] A rare treasure: [Lobster Feast] is mine!", Printed);
        Click("btnClose");
        Host.Wait(1);
        Click("btn_back");
        Host.Wait(1);

        Click("btnCoinPlus");
        Host.Wait(1);
        // hotpot_iap001 gives 1200 gold and removes ads. hotpot_iap004 unlocks every food in the
        // catalogue.
        Paid(UIDirector.UIType.ShopUI, "hotpot_iap001");
        Host.Wait(0.1f);
        Assert.Equal(1200, Data.gold);
        Assert.Contains("TopHead/GoldLabel: 1200", Host.Look());
        Assert.True(Data.IsRemoveAd());
        Paid(UIDirector.UIType.ShopUI, "hotpot_iap004");
        Assert.Equal(Data.foodData.foods.Length, Data.foodData.myFoods.Count);
    }

    [Fact]
    public void ANewDayOffersTheNextLoginFood()
    {
        // Moving the last look a day back makes today a new day, so the next login food,
        // Meatballs, is offered and Mushrooms moves to the end of the remaining list.
        Data.SetLookLoginRewardTime(DateTime.Now.AddDays(-1).Ticks);
        RewardWindows(24, 24);
        Click("btnBonus");
        Host.Wait(1);
        Assert.Contains("LoginRewardPopup/FoodName: Meatballs", Host.Look());
        Assert.Equal(Mushrooms, Data.foodData.loginLeftFoods.Last());

        // A later window of the same day offers the next one too (there is no earlier hour before 1:00).
        if (DateTime.Now.Hour > 0)
        {
            string offered = Data.foodData.loginLeftFoods[0];
            Data.SetLookLoginRewardTime(DateTime.Today.Ticks);
            // With the current hour above 0, a new window starts at 1:00. Looking again in it
            // moves the front food of the remaining list to its end.
            RewardWindows(0, 1, 1, 24);
            Assert.Equal(offered, Data.foodData.loginLeftFoods.Last());
        }
    }

    [Fact]
    public void SelectionPotAndClaimedRewardSurviveARestartAndTheCatalogueStaysWhole()
    {
        Data.foodData.UnlockFood(Mushrooms);
        Data.foodData.UnlockFood("hotpot_food_005");
        RewardWindows(0, 24);
        Click("btnBonus");
        Host.Wait(1);
        Click("btnClose");
        Host.Wait(1);
        Click("btnGoMenu");
        Host.Wait(1);
        Assert.True(Host.Toggle("Tofu", false));
        Click("TabPotBtn");
        Host.Wait(1);
        Assert.True(Host.Toggle("Mushroom Pot", true));
        Click("btn_back");
        Host.Wait(1);
        // Claiming a reward leaves the catalogue of seven login foods whole. After a restart, the
        // selection without Tofu, the chosen pot and the claim are kept, and no food is still
        // marked new.
        Assert.Equal(7, Data.foodData.loginFoods.Count);

        Restart();
        Assert.Equal(new[] { "hotpot_food_001", "hotpot_food_003" }, Data.foodData.selectFoods.OrderBy(k => k));
        Assert.Equal("hotpot_pot_002", Data.GetSelectedPotKey());
        Assert.DoesNotContain(Mushrooms, Data.foodData.loginLeftFoods);
        Assert.Empty(Data.foodData.newFoods);
    }
}
