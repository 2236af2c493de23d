// The start's UI half (Unity's scene and prefabs stand-in): builds UIDirector with the top bar, the backdrop and every
// screen and popup, the in-game panel of UIManager, and the list-item and effect prefabs, out of the game's own components.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static partial class SceneBuilder
{
    /// <summary>
    /// This is the reference size of the canvas. Every full-screen node below uses it.
    /// </summary>
    const int UiWidth = 720;
    const int UiHeight = 1280;

    /// <summary>
    /// Every screen and popup becomes a direct child of the canvas, in the order built here. A
    /// later sibling draws over an earlier one. Host.IsCovered relies on the same order: an active
    /// later sibling that is the backdrop, or a shown UI other than the top bar, hides anything
    /// below it.
    /// </summary>
    static void BuildUI()
    {
        // With a null parent the canvas is a root object. UIDirector sits on it, so
        // director.transform is the parent that Host.IsCovered climbs up to from any UI element.
        GameObject canvas = UiNode("Canvas", null, UiWidth, UiHeight);
        UIDirector director = canvas.AddComponent<UIDirector>();
        Transform root = canvas.transform;

        // Sibling order matters: the backdrop is moved just under a popup with SetSiblingIndex(index - 1), and
        // ChangeBackgroundZOrder(1) puts it back above the in-game screen.
        InGameUI inGame = BuildInGameUI(root);
        // The backdrop spans the whole canvas. Its color is black at 80% opacity, and it starts
        // inactive. Host.IsCovered counts it as covering only while it is active.
        GameObject background = UiImage(root, "Background", UiWidth, UiHeight).gameObject;
        background.GetComponent<Image>().color = new Color(0f, 0f, 0f, 0.8f);
        background.SetActive(false);

        // The screens and popups after this line are created inactive by their builders. They sit
        // above the in-game screen and the backdrop in sibling order.
        MainMenuUI mainMenu = BuildMainMenuUI(root);
        FoodSelectUI foodSelect = BuildFoodSelectUI(root);
        GameAchievementUI achievementUI = BuildGameAchievementUI(root);
        GameOverUI gameOver = BuildGameOverUI(root);
        // The top bar comes after the main screens and before every popup, so popups draw over it.
        // It is active at load. Host.IsCovered skips it, so it never hides the buttons under it.
        TopHead topHead = BuildTopHead(root);
        ShopUI shop = BuildShopUI(root);
        GiftUI gift = BuildGiftUI(root);
        GachaUI gacha = BuildGachaUI(root);
        PausePopup pause = BuildPausePopup(root);
        RrevivePopup revive = BuildRevivePopup(root);
        AppraisePopup appraise = BuildAppraisePopup(root);
        NewFoodPopup newFood = BuildNewFoodPopup(root);
        // The six guide popups share one builder. Only the component type, the object name and the
        // tip text differ between them.
        FirstPlayGamePopup firstPlay = BuildFirstPopup<FirstPlayGamePopup>(root, "FirstPlayGamePopup",
            "Tap when the chopsticks point at a food to pick it up.");
        FirstMissPopup firstMiss = BuildFirstPopup<FirstMissPopup>(root, "FirstMissPopup",
            "Missed! Every miss costs a life.");
        FirstYumPopup firstYum = BuildFirstPopup<FirstYumPopup>(root, "FirstYumPopup",
            "Yummy! Pick up a shining food for extra points.");
        FirstGoldenPopup firstGolden = BuildFirstPopup<FirstGoldenPopup>(root, "FirstGoldenPopup",
            "Golden dumplings give you coins!");
        FirstAddLifePopup firstAddLife = BuildFirstPopup<FirstAddLifePopup>(root, "FirstAddLifePopup",
            "This food gives you an extra life!");
        FirstPocketPopup firstPocket = BuildFirstPopup<FirstPocketPopup>(root, "FirstPocketPopup",
            "Red packets are full of coins!");
        LoginRewardPopup loginReward = BuildLoginRewardPopup(root);
        PromotionUI promotion = BuildPromotionUI(root);
        NewAchievementPopup newAchievement = BuildNewAchievementPopup(root);
        BuySpecailPopup buySpecail = BuildBuySpecailPopup(root);

        // Host.TypeOf finds a UI's type by scanning uiData for the same instance. A shown UI left
        // out of this array reports as None and does not appear in Look's popup list. The array
        // order is unrelated to sibling order.
        director.topHead = topHead;
        director.background = background;
        director.uiData = new UIDirector.UIData[]
        {
            UiData(UIDirector.UIType.MainMenuUI, mainMenu),
            UiData(UIDirector.UIType.InGameUI, inGame),
            UiData(UIDirector.UIType.GameOverUI, gameOver),
            UiData(UIDirector.UIType.SelectFoodUI, foodSelect),
            UiData(UIDirector.UIType.ShopUI, shop),
            UiData(UIDirector.UIType.GiftUI, gift),
            UiData(UIDirector.UIType.GachaUI, gacha),
            UiData(UIDirector.UIType.GameAchievementUI, achievementUI),
            UiData(UIDirector.UIType.PausePopup, pause),
            UiData(UIDirector.UIType.RevivePopup, revive),
            UiData(UIDirector.UIType.AppraisePopup, appraise),
            UiData(UIDirector.UIType.NewFoodPopup, newFood),
            UiData(UIDirector.UIType.FirstPlayGamePopup, firstPlay),
            UiData(UIDirector.UIType.FirstMissPopup, firstMiss),
            UiData(UIDirector.UIType.FirstYumPopup, firstYum),
            UiData(UIDirector.UIType.FirstGoldenPopup, firstGolden),
            UiData(UIDirector.UIType.FirstAddLifePopup, firstAddLife),
            UiData(UIDirector.UIType.FirstPocketPopup, firstPocket),
            UiData(UIDirector.UIType.LoginRewardPopup, loginReward),
            UiData(UIDirector.UIType.PromotoPopup, promotion),
            UiData(UIDirector.UIType.NewAchievementPopup, newAchievement),
            UiData(UIDirector.UIType.BuySpecailPopup, buySpecail),
        };
    }

    /// <summary>
    /// Pairs a type with its UI instance, giving one row of the director's lookup table.
    /// </summary>
    static UIDirector.UIData UiData(UIDirector.UIType type, HEBaseUI ui)
    {
        UIDirector.UIData data = new UIDirector.UIData();
        data.type = type;
        data.ui = ui;
        return data;
    }

    // ------------------------------------------------------------------ screens

    static InGameUI BuildInGameUI(Transform root)
    {
        // Active at load, under every other screen, so UIManager's panel wakes with the scene (the B key plays
        // a round without showing this screen).
        GameObject go = UiNode("InGameUI", root, UiWidth, UiHeight);
        // The node is created active, unlike the other screens.
        InGameUI ui = go.AddComponent<InGameUI>();

        // UIManager's panel: the score, the floating "+4", the miss marker and the special-food banners.
        GameObject panelGo = UiNode("PanelInGame", go.transform, UiWidth, UiHeight);
        // The score is a Text named Text_score inside an image named Score, both under the panel.
        UiText(UiImage(panelGo.transform, "Score", 200, 80).transform, "Text_score", "0", 48);
        UiNode("AddScoreContainer", panelGo.transform, 200, 80);
        // The panel's private fields are filled by field name given as a string. Renaming a field
        // in PanelInGame leaves these strings to be changed by hand.
        PanelInGame panel = panelGo.AddComponent<PanelInGame>();
        SetField(panel, "m_OriginColor", Color.white);
        // These components equal Unity's Color.yellow.
        SetField(panel, "m_FlashColor", new Color(1f, 0.92f, 0.016f, 1f));
        SetField(panel, "m_Delicious", UiFoodEffect(panelGo.transform, "Delicious", "Delicious!"));
        SetField(panel, "m_SpecialFoodEffectFu", UiFoodEffect(panelGo.transform, "EffectFu", "Fu: good fortune!"));
        SetField(panel, "m_SpecialFoodEffectLu", UiFoodEffect(panelGo.transform, "EffectLu", "Lu: prosperity!"));
        SetField(panel, "m_SpecialFoodEffectShou", UiFoodEffect(panelGo.transform, "EffectShou", "Shou: long life!"));
        SetField(panel, "m_SpecialFoodEffectXi", UiFoodEffect(panelGo.transform, "EffectXi", "Xi: happiness!"));

        // The miss marker hides itself when its animation ends (HideSelf, not tagged FoodEffect).
        GameObject miss = UiPrefab("Miss", 160, 80);
        UiText(miss.transform, "MissLabel", "Miss!", 40);
        miss.AddComponent<HideSelf>();
        UiAnimator(miss, "Miss", false, false);
        SetField(panel, "m_MissPrefab", miss);

        // The "+4" prefab has a label only: it has no animator and no HideSelf.
        GameObject addFour = UiPrefab("Score_4", 120, 60);
        UiText(addFour.transform, "AddScoreLabel", "+4", 40);
        SetField(panel, "m_Score_4Prefab", addFour);

        // The finished panel goes into UIManagerObject's m_PanelInGame, so UIManagerObject has to
        // exist before BuildUI runs.
        SetField(UIManagerObject, "m_PanelInGame", panel);
        return ui;
    }

    static MainMenuUI BuildMainMenuUI(Transform root)
    {
        // The main menu starts inactive like the other screens. The five frames Program runs at
        // start are what bring it up.
        GameObject go = UiNode("MainMenuUI", root, UiWidth, UiHeight, false);

        Image titleImage = UiImage(go.transform, "ImgTitle", 500, 200);
        UiText(titleImage.transform, "Title", "Hot Pot", 64);
        UiLangImage(titleImage.gameObject);

        UiButton(go.transform, "btnStart", "Start");
        UiButton(go.transform, "btnGoMenu", "Foods");
        // The red point under "More games" starts hidden.
        GameObject btnHE = UiButton(go.transform, "btnHE", "More games");
        GameObject redPoint = UiImage(btnHE.transform, "RedPoint", 24, 24).gameObject;
        UiText(redPoint.transform, "RedPointLabel", "new", 20);
        redPoint.SetActive(false);

        // The login-reward button: the offered food, the next window's hours, one title per window.
        GameObject bonus = UiButton(go.transform, "btnBonus", "Free food");
        Image foodImg = UiImage(bonus.transform, "FoodImg", 128, 128);
        Text timeLabel = UiText(bonus.transform, "TimeLabel", string.Empty, 24);
        // The component is added before the titles are built, because LoadInto fills its
        // m_ReardTimes from the JSON. The number of reward titles then follows the loaded data,
        // and a null array gives none.
        MainMenuUI ui = go.AddComponent<MainMenuUI>();
        LoadInto(ui, "LoginRewardTimes.json");
        LoginRewardTime[] times = (LoginRewardTime[])GetField(ui, "m_ReardTimes");
        int count = times == null ? 0 : times.Length;
        string[] titleNames = { "Breakfast gift", "Lunch gift", "Dinner gift" };
        GameObject[] titles = new GameObject[count];
        for (int i = 0; i < count; i++)
        {
            // Titles are named by position. With three windows they read Breakfast, Lunch and
            // Dinner; a fourth window would be titled "Gift 4".
            string title = i < titleNames.Length ? titleNames[i] : "Gift " + (i + 1);
            titles[i] = UiText(bonus.transform, "RewardTitle" + i, title, 28).gameObject;
        }

        SetField(ui, "m_TimeLabel", timeLabel);
        SetField(ui, "m_LoginRewardBtn", bonus);
        SetField(ui, "m_RewardTitles", titles);
        SetField(ui, "m_FoodImg", foodImg);
        SetField(ui, "m_RedPoint", redPoint);
        return ui;
    }

    static FoodSelectUI BuildFoodSelectUI(Transform root)
    {
        GameObject go = UiNode("FoodSelectUI", root, UiWidth, UiHeight, false);
        UiText(go.transform, "Title", "My foods", 48);

        // Each tab's "new" sign is a Text placed inside that tab button.
        TabButton foodTab = UiTab(go.transform, "TabFoodBtn", "Foods");
        GameObject foodNew = UiText(foodTab.transform, "FoodNewSign", "new", 20).gameObject;
        TabButton potTab = UiTab(go.transform, "TabPotBtn", "Pots");
        GameObject potNew = UiText(potTab.transform, "PotNewSign", "new", 20).gameObject;

        // Food list: the content holds the special-food banner above the grid of items.
        RectTransform foodContent;
        // The scroll content holds the special-food banner and a separate FoodGrid beneath it.
        // m_FoodListContent receives that grid, not the scroll content, so items are laid out only
        // inside the grid.
        ScrollRect foodList = UiScroll(go.transform, "FoodList", 660, 900, out foodContent);
        GameObject specail = UiNode("FoodSpecail", foodContent, 640, 390);
        UiText(specail.transform, "SpecailLabel", "Lobster Feast: the rarest food", 28);
        UiButton(specail.transform, "BuySpecailBtn", "Buy");
        GameObject gridGo = UiNode("FoodGrid", foodContent, 660, 900);
        GridLayoutGroup grid = gridGo.AddComponent<GridLayoutGroup>();
        grid.cellSize = new Vector2(200, 240);
        grid.spacing = new Vector2(10, 10);
        grid.padding = new RectOffset(10, 10, 10, 10);

        // Pot list: one pot per row, its toggles in one group.
        RectTransform potContent;
        ScrollRect potList = UiScroll(go.transform, "PotList", 660, 900, out potContent);
        // In the pot list the grid sits on the scroll content itself. Rows are 640 by 300 with a
        // gap of 10 between them.
        GridLayoutGroup potGrid = potContent.gameObject.AddComponent<GridLayoutGroup>();
        potGrid.cellSize = new Vector2(640, 300);
        potGrid.spacing = new Vector2(0, 10);
        potContent.gameObject.AddComponent<ToggleGroup>();
        // The pot list starts hidden while the food list shows.
        potList.gameObject.SetActive(false);

        GameObject tip = UiNode("TipContainer", go.transform, 300, 60);
        UiText(tip.transform, "CountTipTitle", "Collected", 24);
        Text countTip = UiText(tip.transform, "CountTip", "0/0", 28);

        UiButton(go.transform, "btn_back", "Back");
        UiButton(go.transform, "btn_share", "Share");
        UiButton(go.transform, "btn_startMenu", "Play");

        // Both list-item prefabs are built here, when this screen is built, and each is handed to
        // the screen as the template for its rows.
        FoodSelectUI ui = go.AddComponent<FoodSelectUI>();
        SetField(ui, "m_FoodItemPrefab", BuildFoodListItemPrefab());
        SetField(ui, "m_FoodListContent", grid);
        SetField(ui, "m_FoodList", foodList);
        SetField(ui, "m_CountTip", countTip);
        SetField(ui, "m_TipContainer", tip);
        SetField(ui, "m_PotList", potList);
        SetField(ui, "m_PotItemPrefab", BuildPotListItemPrefab());
        SetField(ui, "m_FoodTabBtn", foodTab);
        SetField(ui, "m_PotTabBtn", potTab);
        SetField(ui, "m_FoodNewSign", foodNew);
        SetField(ui, "m_PotNewSign", potNew);
        SetField(ui, "m_FoodSpecail", specail);
        return ui;
    }

    /// <summary>
    /// This is the template for one food cell, matching the food grid's 200 by 240 cell size.
    /// </summary>
    static GameObject BuildFoodListItemPrefab()
    {
        GameObject item = UiPrefab("FoodListItem", 200, 240);
        Transform t = item.transform;
        // The three backgrounds share the item's full size. NormalBg is drawn first, then
        // SelectBg, then LockBg on top.
        GameObject normalBg = UiImage(t, "NormalBg", 200, 240).gameObject;
        GameObject selectBg = UiImage(t, "SelectBg", 200, 240).gameObject;
        UiText(selectBg.transform, "SelectedMark", "selected", 20);
        GameObject lockBg = UiImage(t, "LockBg", 200, 240).gameObject;
        UiText(lockBg.transform, "LockedMark", "locked", 20);
        Image icon = UiImage(t, "Icon", 128, 128);
        // FoodName and SelectSign are both direct children of the item. Host.FindToggleByLabel
        // uses this: from the Text that shows a food's name it goes to the parent and takes that
        // parent's toggle, because every row's toggle has the same name.
        Text foodName = UiText(t, "FoodName", string.Empty, 30);
        GameObject newSign = UiText(t, "NewSign", "new", 20).gameObject;
        Toggle select = UiToggle(t, "SelectSign", false);
        // Three level badges, Level1 to Level3, each labelled "Lv" and its number.
        GameObject[] levels = new GameObject[3];
        for (int i = 0; i < levels.Length; i++)
        {
            levels[i] = UiImage(t, "Level" + (i + 1), 60, 30).gameObject;
            UiText(levels[i].transform, "LevelMark", "Lv " + (i + 1), 20);
        }

        FoodListItem listItem = item.AddComponent<FoodListItem>();
        SetField(listItem, "m_FoodName", foodName);
        SetField(listItem, "m_Icon", icon);
        SetField(listItem, "m_NewSign", newSign);
        SetField(listItem, "m_SelectSign", select);
        SetField(listItem, "m_NormalBg", normalBg);
        SetField(listItem, "m_SelectBg", selectBg);
        SetField(listItem, "m_LockBg", lockBg);
        SetField(listItem, "m_Levels", levels);
        return item;
    }

    /// <summary>
    /// This is the template for one pot row. PotName and the Select toggle are siblings under the
    /// item, so Host.FindToggleByLabel can reach a pot's toggle from its shown name, just as it
    /// does for foods.
    /// </summary>
    static GameObject BuildPotListItemPrefab()
    {
        GameObject item = UiPrefab("PotListItem", 640, 300);
        Transform t = item.transform;
        Text potName = UiText(t, "PotName", string.Empty, 32);
        Image potImg = UiImage(t, "PotImg", 240, 180);
        GameObject lockSign = UiText(t, "LockSign", "locked", 24).gameObject;
        GameObject[] stars = new GameObject[3];
        for (int i = 0; i < stars.Length; i++)
        {
            stars[i] = UiImage(t, "Star" + (i + 1), 30, 30).gameObject;
            UiText(stars[i].transform, "StarMark", "*", 20);
        }

        // The longest PotTheme.foods has 3 keys.
        GameObject foodPanel = UiNode("FoodPanel", t, 400, 120);
        UiText(foodPanel.transform, "FoodPanelLabel", "Unlock with", 22);
        // Each PotFoodItem is made with new and filled with images; it is not a component. Its
        // lock and unlock backgrounds are 90 pixels square inside an 80-pixel icon.
        PotFoodItem[] foods = new PotFoodItem[3];
        for (int i = 0; i < foods.Length; i++)
        {
            PotFoodItem food = new PotFoodItem();
            food.foodImg = UiImage(foodPanel.transform, "Food" + i, 80, 80);
            food.lockBg = UiImage(food.foodImg.transform, "LockBg", 90, 90).gameObject;
            food.unlockBg = UiImage(food.foodImg.transform, "UnlockBg", 90, 90).gameObject;
            foods[i] = food;
        }
        // FreePanel sits at the same size as FoodPanel, beside it.
        GameObject freePanel = UiNode("FreePanel", t, 400, 120);
        UiText(freePanel.transform, "FreeLabel", "Free", 24);

        // The Toggle is added straight onto the Select image rather than through UiToggle. Because
        // of that, neither its targetGraphic nor its isOn is set here.
        GameObject select = UiImage(t, "Select", 60, 60).gameObject;
        Toggle toggle = select.AddComponent<Toggle>();

        PotListItem listItem = item.AddComponent<PotListItem>();
        SetField(listItem, "m_PotName", potName);
        SetField(listItem, "m_PotImg", potImg);
        SetField(listItem, "m_LockSign", lockSign);
        SetField(listItem, "m_Stars", stars);
        SetField(listItem, "m_Foods", foods);
        SetField(listItem, "m_FoodPanel", foodPanel);
        SetField(listItem, "m_FreePanel", freePanel);
        SetField(listItem, "m_SelectToggle", toggle);
        return item;
    }

    static GameAchievementUI BuildGameAchievementUI(Transform root)
    {
        GameObject go = UiNode("GameAchievementUI", root, UiWidth, UiHeight, false);
        UiText(go.transform, "Title", "Achievements", 48);
        Text info = UiText(go.transform, "AchievementInfoLabel", "0/0", 28);
        RectTransform content;
        ScrollRect list = UiScroll(go.transform, "AchievementList", 660, 900, out content);
        // Each achievement row spans the full 640 width and is 160 tall, with a 10-pixel gap
        // between rows.
        GridLayoutGroup grid = content.gameObject.AddComponent<GridLayoutGroup>();
        grid.cellSize = new Vector2(640, 160);
        grid.spacing = new Vector2(0, 10);
        UiButton(go.transform, "btn_back", "Back");
        UiButton(go.transform, "btn_share", "Share");
        UiButton(go.transform, "btn_startMenu", "Play");

        GameAchievementUI ui = go.AddComponent<GameAchievementUI>();
        SetField(ui, "m_AchievementItemPrefab", BuildAchievementListItemPrefab());
        SetField(ui, "m_AchievementList", list);
        SetField(ui, "m_AchievementInfoLabel", info);
        return ui;
    }

    static GameObject BuildAchievementListItemPrefab()
    {
        GameObject item = UiPrefab("AchievementListItem", 640, 160);
        Transform t = item.transform;
        GameObject newSign = UiText(t, "NewSign", "new", 20).gameObject;
        // CompleteSign and ProgressSign are both 120 pixels square. ProgressSign holds a
        // background and an icon of the same size, the icon drawn over the background.
        GameObject complete = UiImage(t, "CompleteSign", 120, 120).gameObject;
        GameObject progress = UiNode("ProgressSign", t, 120, 120);
        Image progressBg = UiImage(progress.transform, "ProgressBg", 120, 120);
        Image progressIcon = UiImage(progress.transform, "ProgressIcon", 120, 120);
        Text desc = UiText(t, "Desc", string.Empty, 30);
        Text condition = UiText(t, "ConditionDesc", string.Empty, 24);
        Text state = UiText(t, "State", string.Empty, 24);

        AchievementListItem listItem = item.AddComponent<AchievementListItem>();
        SetField(listItem, "m_NewSign", newSign);
        SetField(listItem, "m_CompleteSign", complete);
        SetField(listItem, "m_ProgressSign", progress);
        SetField(listItem, "m_ProgressIcon", progressIcon);
        SetField(listItem, "m_ProgressBg", progressBg);
        SetField(listItem, "m_AchievementDesc", desc);
        SetField(listItem, "m_AchievementConditionDesc", condition);
        SetField(listItem, "m_AchievementState", state);
        return item;
    }

    /// <summary>
    /// The game-over screen has the most wiring of any builder. Besides its score labels it holds
    /// the gift, gacha, share and ad buttons that its component shows, hides or fills.
    /// </summary>
    static GameOverUI BuildGameOverUI(Transform root)
    {
        GameObject go = UiNode("GameOverUI", root, UiWidth, UiHeight, false);
        Transform t = go.transform;
        UiText(t, "Title", "Game over", 48);
        UiText(t, "ScoreTitle", "Score", 28);
        Text score = UiText(t, "LabelScore", "0", 64);
        UiText(t, "BestScoreTitle", "Best", 28);
        Text best = UiText(t, "LabelBestScore", "0", 40);
        GameObject newBest = UiText(t, "NewHigest", "New best!", 32).gameObject;
        Text dieTip = UiText(t, "DieTip", string.Empty, 28);

        UiButton(t, "btnHome", "Home");
        GameObject btnAchievement = UiButton(t, "btnAchievement", "Achievements");
        // The "new" marker on the achievements button starts hidden.
        GameObject achievementEffect = UiText(btnAchievement.transform, "AchievementEffect", "new", 20).gameObject;
        achievementEffect.SetActive(false);
        GameObject btnShare = UiButton(t, "btnShare", "Share");
        GameObject btnWechat = UiButton(t, "btnWechat", "WeChat");
        GameObject shareEffect = UiText(btnWechat.transform, "ShareEffect", "Show off your score!", 20).gameObject;
        // The share prompt under the share button starts hidden.
        shareEffect.SetActive(false);
        GameObject btnRanking = UiButton(t, "btnRanking", "Ranking");
        UiButton(t, "btnHE", "More games");
        GameObject btnGacha = UiButton(t, "btnGoGacha", "Draw a food (100 gold)");
        GameObject btnMenu = UiButton(t, "btnGoMenu", "Foods");
        GameObject btnGift = UiButton(t, "btnGift", "Gift");
        Text giftCutdown = UiText(btnGift.transform, "OpenGiftCutdown", string.Empty, 24);
        GameObject giftSign = UiText(btnGift.transform, "OpenGiftSign", "Open!", 24).gameObject;
        // The video button starts non-interactable. Host.Click only presses interactable buttons,
        // so "click btnWatchAD" reports no button until something enables it.
        Button watchAd = UiButton(t, "btnWatchAD", "Watch a video: +88 gold").GetComponent<Button>();
        watchAd.interactable = false;
        UiButton(t, "btnReplay", "Play again");

        // The "+88 gold" effect: any event of its animation hides it again.
        GameObject coinEffect = UiText(t, "CoinEffect", "+88 gold", 40).gameObject;
        // The effect's animator runs on unscaled time and has an AnimationEventSystem, so its
        // events still arrive while the game is paused.
        UiAnimator(coinEffect, "CoinEffect", true, true);
        coinEffect.SetActive(false);

        // The whole game-over screen gets its own animator with events, on unscaled time.
        UiAnimator(go, "GameOverUI", true, true);
        GameOverUI ui = go.AddComponent<GameOverUI>();
        SetField(ui, "m_ScoreLabel", score);
        SetField(ui, "m_HigestScoreLabel", best);
        SetField(ui, "m_NewHigest", newBest);
        SetField(ui, "m_BtnAchievement", btnAchievement);
        SetField(ui, "m_BtnAchievementEffect", achievementEffect);
        SetField(ui, "m_BtnShare", btnShare);
        SetField(ui, "m_BtnWechat", btnWechat);
        SetField(ui, "m_BtnRanking", btnRanking);
        SetField(ui, "m_GachaBtn", btnGacha);
        SetField(ui, "m_GotoMenuBtn", btnMenu);
        SetField(ui, "m_GiftBtn", btnGift);
        SetField(ui, "m_OpenGiftCutdownLabel", giftCutdown);
        SetField(ui, "m_OpenGiftSign", giftSign);
        SetField(ui, "m_DieTip", dieTip);
        SetField(ui, "m_WatchAdBtn", watchAd);
        SetField(ui, "m_CoinEffect", coinEffect);
        SetField(ui, "m_ShareEffect", shareEffect);
        return ui;
    }

    /// <summary>
    /// The top bar is 120 tall and spans the full width. It stays active at load.
    /// </summary>
    static TopHead BuildTopHead(Transform root)
    {
        GameObject go = UiNode("TopHead", root, UiWidth, 120);
        Transform t = go.transform;
        Image gold = UiImage(t, "Gold", 200, 60);
        Text goldLabel = UiText(gold.transform, "GoldLabel", "0", 32);

        GameObject coinPlus = UiButton(t, "btnCoinPlus", "+");
        MultiImgae buyGold = coinPlus.AddComponent<MultiImgae>();
        // The buy-gold button gets two looks, Normal and Disable, each a 60-pixel placeholder
        // sprite.
        buyGold.stages = new MultiImgae.StageSprite[] { UiStage("Normal", 60, 60), UiStage("Disable", 60, 60) };

        // The close and pause buttons start hidden, so Host.Click finds neither until something
        // shows it.
        GameObject close = UiButton(t, "btnClose", "Close");
        close.SetActive(false);
        GameObject pause = UiButton(t, "btnPause", "Pause");
        pause.SetActive(false);
        // The sound toggle starts on.
        GameObject sound = UiToggle(t, "ToggleSound", true).gameObject;
        UiText(sound.transform, "ToggleSoundLabel", "Sound", 24);

        TopHead ui = go.AddComponent<TopHead>();
        SetField(ui, "m_GoldLabel", goldLabel);
        SetField(ui, "m_CloseBtn", close);
        SetField(ui, "m_PauseBtn", pause);
        SetField(ui, "m_SoundToggle", sound);
        SetField(ui, "m_BuyGold", buyGold);
        return ui;
    }

    // ------------------------------------------------------------------ popups

    static ShopUI BuildShopUI(Transform root)
    {
        // Each popup starts as an inactive 600 by 800 node holding a Panel and a Title, built by
        // UiPopup.
        GameObject go = UiPopup(root, "ShopUI", "Shop");
        UiButton(go.transform, "btnBuy01", "1200 gold, no ads");
        UiButton(go.transform, "btnBuy02", "3200 gold, no ads");
        UiButton(go.transform, "btnBuy03", "7200 gold, no ads");
        UiButton(go.transform, "btnBuy04", "Every food, no ads");
        UiButton(go.transform, "btnRestoreIAP", "Restore purchases");
        UiButton(go.transform, "btnBack", "Back");
        // ShopUI, the revive popup, the guide popups, the login-reward popup and the lobster popup
        // all share the "Popup" controller, on unscaled time.
        UiAnimator(go, "Popup", true, true);
        return go.AddComponent<ShopUI>();
    }

    static GiftUI BuildGiftUI(Transform root)
    {
        // The close button keeps the name BntClose as spelled, and Host.Click needs that exact
        // spelling. The coin effect starts hidden.
        GameObject go = UiPopup(root, "GiftUI", "A gift for you!");
        Text goldLabel = UiText(go.transform, "GoldLabel", string.Empty, 48);
        GameObject particle = UiText(go.transform, "ParticleEffect", "Coins!", 32).gameObject;
        particle.SetActive(false);
        UiButton(go.transform, "BntClose", "Open");
        UiAnimator(go, "GiftUI", true, true);
        GiftUI ui = go.AddComponent<GiftUI>();
        SetField(ui, "m_ParticleEffect", particle);
        SetField(ui, "m_GoldLabel", goldLabel);
        return ui;
    }

    static GachaUI BuildGachaUI(Transform root)
    {
        // Its default state plays on every show: 200 (sound), 100 (the drawn food), then 2 (close).
        GameObject go = UiPopup(root, "GachaUI", "Drawing a food...");
        // The gacha animator runs on unscaled time with events, since its events drive the draw.
        UiAnimator(go, "GachaUI", true, true);
        return go.AddComponent<GachaUI>();
    }

    static PausePopup BuildPausePopup(Transform root)
    {
        // The pause popup gets no animator. It shows and hides with no animation or events.
        GameObject go = UiPopup(root, "PausePopup", "Paused");
        UiButton(go.transform, "btn_startPause", "Resume");
        return go.AddComponent<PausePopup>();
    }

    static RrevivePopup BuildRevivePopup(Transform root)
    {
        GameObject go = UiPopup(root, "RrevivePopup", "Revive?");
        // The countdown label starts at "5" until the popup's component sets it.
        Text cutdown = UiText(go.transform, "CutdownLabel", "5", 48);
        UiButton(go.transform, "ReviveBtn", "Watch a video to revive");
        UiButton(go.transform, "Btn_close", "No thanks");
        UiAnimator(go, "Popup", true, true);
        RrevivePopup ui = go.AddComponent<RrevivePopup>();
        SetField(ui, "m_CutdownLabel", cutdown);
        return ui;
    }

    static AppraisePopup BuildAppraisePopup(Transform root)
    {
        // The rating popup has three plain buttons and no animator.
        GameObject go = UiPopup(root, "AppraisePopup", "Enjoying Hot Pot?");
        UiButton(go.transform, "Button01", "Rate us");
        UiButton(go.transform, "Button02", "Follow us");
        UiButton(go.transform, "Button03", "Later");
        return go.AddComponent<AppraisePopup>();
    }

    static NewFoodPopup BuildNewFoodPopup(Transform root)
    {
        GameObject go = UiPopup(root, "NewFoodPopup", "You got a food!");
        Transform t = go.transform;
        // m_NewSign gets both the plain and the rare "new" signs. Each level field gets a
        // one-element array holding its mark.
        GameObject newSign = UiText(t, "NewSign", "New!", 28).gameObject;
        GameObject newRareSign = UiText(t, "NewRareSign", "New rare food!", 28).gameObject;
        GameObject level2 = UiText(t, "Level2Mark", "Fine food", 24).gameObject;
        GameObject level3 = UiText(t, "Level3Mark", "Rare food", 24).gameObject;
        Text foodName = UiText(t, "FoodName", string.Empty, 36);
        Image foodImg = UiImage(t, "FoodImg", 128, 128);
        GameObject btnPlay = UiButton(t, "btnPlay", "Play");
        GameObject btnBack = UiButton(t, "btnBack", "Back");
        GameObject btnAgain = UiButton(t, "btnAgain", "Draw again (100 gold)");
        UiButton(t, "btnClose", "Close");
        UiButton(t, "btnShare", "Share");
        UiButton(t, "btnGoMenu", "Foods");
        UiAnimator(go, "NewItemPopup", true, true);

        NewFoodPopup ui = go.AddComponent<NewFoodPopup>();
        SetField(ui, "m_NewSign", new GameObject[] { newSign, newRareSign });
        SetField(ui, "m_Level2Objs", new GameObject[] { level2 });
        SetField(ui, "m_Level3Objs", new GameObject[] { level3 });
        SetField(ui, "m_FoodName", foodName);
        SetField(ui, "m_FoodImg", foodImg);
        SetField(ui, "m_BtnPlay", btnPlay);
        SetField(ui, "m_BtnBack", btnBack);
        SetField(ui, "m_BntAgain", btnAgain);
        return ui;
    }

    /// <summary>
    /// T must derive from HEBaseUI, so each guide popup can go into the director's uiData. The
    /// Popup controller runs on unscaled time, so the popups still animate while the game is
    /// stopped.
    /// </summary>
    static T BuildFirstPopup<T>(Transform root, string name, string tip) where T : HEBaseUI
    {
        // The guide popups pause the game (timeScale 0), so their animations run on real time.
        GameObject go = UiPopup(root, name, "Tip");
        UiText(go.transform, "TipLabel", tip, 28);
        UiButton(go.transform, "btnOk", "OK");
        UiAnimator(go, "Popup", true, true);
        return go.AddComponent<T>();
    }

    static LoginRewardPopup BuildLoginRewardPopup(Transform root)
    {
        // Any animation event closes it, so only its "Out" sends one.
        GameObject go = UiPopup(root, "LoginRewardPopup", "Free food");
        Transform t = go.transform;
        Text foodName = UiText(t, "FoodName", string.Empty, 36);
        Image foodImg = UiImage(t, "FoodImg", 128, 128);
        GameObject level2 = UiText(t, "Level2Mark", "Fine food", 24).gameObject;
        GameObject level3 = UiText(t, "Level3Mark", "Rare food", 24).gameObject;
        UiText(t, "TimeTip", "Come back to take it during", 24);
        Text timeLabel = UiText(t, "TimeLabel", string.Empty, 28);
        UiButton(t, "btnClose", "OK");
        // This popup uses the shared Popup controller with events on unscaled time.
        UiAnimator(go, "Popup", true, true);

        LoginRewardPopup ui = go.AddComponent<LoginRewardPopup>();
        SetField(ui, "m_FoodName", foodName);
        SetField(ui, "m_FoodImg", foodImg);
        SetField(ui, "m_Level2Objs", new GameObject[] { level2 });
        SetField(ui, "m_Level3Objs", new GameObject[] { level3 });
        SetField(ui, "m_TimeLabel", timeLabel);
        return ui;
    }

    static PromotionUI BuildPromotionUI(Transform root)
    {
        // The promotion popup has two buttons and no animator.
        GameObject go = UiPopup(root, "PromotionUI", "Try our new game!");
        UiButton(go.transform, "BtnAdForPromotion", "Get it: +188 gold");
        UiButton(go.transform, "BtnPromotionClose", "Close");
        return go.AddComponent<PromotionUI>();
    }

    static NewAchievementPopup BuildNewAchievementPopup(Transform root)
    {
        GameObject go = UiPopup(root, "NewAchievementPopup", "Achievement unlocked!");
        Transform t = go.transform;
        Text desc = UiText(t, "Desc", string.Empty, 36);
        Image icon = UiImage(t, "Icon", 120, 120);
        UiButton(t, "btnPlay", "Play");
        UiButton(t, "btnBack", "Back");
        UiButton(t, "btnClose", "Close");
        UiButton(t, "btnShare", "Share");
        UiButton(t, "btnGoMenu", "Achievements");
        // It shares the NewItemPopup controller with the new-food popup.
        UiAnimator(go, "NewItemPopup", true, true);

        NewAchievementPopup ui = go.AddComponent<NewAchievementPopup>();
        SetField(ui, "m_Desc", desc);
        SetField(ui, "m_Icon", icon);
        return ui;
    }

    static BuySpecailPopup BuildBuySpecailPopup(Transform root)
    {
        // The lobster popup has three buttons and the shared Popup animation.
        GameObject go = UiPopup(root, "BuySpecailPopup", "Lobster Feast unlocked!");
        UiButton(go.transform, "btnClose", "Close");
        UiButton(go.transform, "btnShare", "Share");
        UiButton(go.transform, "btnGoMenu", "Foods");
        UiAnimator(go, "Popup", true, true);
        return go.AddComponent<BuySpecailPopup>();
    }

    // ------------------------------------------------------------------ helpers (UI only)

    /// <summary>A UI object (RectTransform of the given size) under parent.</summary>
    static GameObject UiNode(string name, Transform parent, float width, float height, bool active = true)
    {
        // The RectTransform is passed at construction, so the transform is already a RectTransform
        // and the cast below cannot fail.
        GameObject go = new GameObject(name, typeof(RectTransform));
        if (parent != null)
        {
            // SetParent with false keeps the local position and scale rather than the world ones,
            // so the node sits at its parent's origin.
            go.transform.SetParent(parent, false);
        }
        ((RectTransform)go.transform).sizeDelta = new Vector2(width, height);
        // The node is deactivated only after it is parented. Any child made under an inactive node
        // is inactive in the hierarchy until that node is shown.
        if (!active)
        {
            go.SetActive(false);
        }
        return go;
    }

    /// <summary>A UI prefab root under the inactive "Prefabs" root.</summary>
    static GameObject UiPrefab(string name, float width, float height)
    {
        // Adding a RectTransform replaces the plain Transform that NewPrefab's object starts with,
        // so the size can then be set.
        GameObject go = NewPrefab(name);
        RectTransform rt = go.AddComponent<RectTransform>();
        rt.sizeDelta = new Vector2(width, height);
        return go;
    }

    static GameObject UiPopup(Transform root, string name, string title)
    {
        GameObject go = UiNode(name, root, 600, 800, false);
        // The Panel is created first, so the Title and every element added later draw over it.
        UiImage(go.transform, "Panel", 600, 800);
        UiText(go.transform, "Title", title, 40);
        return go;
    }

    static Text UiText(Transform parent, string name, string text, int fontSize)
    {
        // Text nodes are 400 wide and 12 taller than the font size, so size 28 gives a 400 by 40
        // box.
        GameObject go = UiNode(name, parent, 400, fontSize + 12);
        Text label = go.AddComponent<Text>();
        label.text = text;
        label.fontSize = fontSize;
        return label;
    }

    static Image UiImage(Transform parent, string name, int width, int height)
    {
        GameObject go = UiNode(name, parent, width, height);
        Image image = go.AddComponent<Image>();
        // Each image gets a placeholder sprite of its own size. Look and FindToggleByLabel match
        // foods by sprite or text, never by these.
        image.sprite = PlaceholderSprite(width, height);
        return image;
    }

    /// <summary>A button (Image + Button) with a text child named after it.</summary>
    static GameObject UiButton(Transform parent, string name, string label)
    {
        // Buttons are 240 by 80. The label child is named after the button plus "Label", so
        // "btnStart" gets "btnStartLabel". Host.Click matches the button's own name, not the
        // label's.
        Image image = UiImage(parent, name, 240, 80);
        Button button = image.gameObject.AddComponent<Button>();
        button.targetGraphic = image;
        UiText(image.transform, name + "Label", label, 28);
        return image.gameObject;
    }

    static Toggle UiToggle(Transform parent, string name, bool isOn)
    {
        Image image = UiImage(parent, name, 60, 60);
        Toggle toggle = image.gameObject.AddComponent<Toggle>();
        toggle.targetGraphic = image;
        // isOn is set here, before any listener is attached, so nothing hears this first value.
        toggle.isOn = isOn;
        return toggle;
    }

    /// <summary>A tab button with its "on" and "off" looks.</summary>
    static TabButton UiTab(Transform parent, string name, string label)
    {
        // A tab is a full button with two extra 240 by 80 images, "On" and "Off", as its children.
        GameObject go = UiButton(parent, name, label);
        TabButton tab = go.AddComponent<TabButton>();
        tab.on = UiImage(go.transform, "On", 240, 80).gameObject;
        tab.off = UiImage(go.transform, "Off", 240, 80).gameObject;
        return tab;
    }

    /// <summary>A scroll view: the list object, its content and a vertical scrollbar.</summary>
    static ScrollRect UiScroll(Transform parent, string name, float width, float height, out RectTransform content)
    {
        GameObject go = UiNode(name, parent, width, height);
        // The content starts the same size as the view. Only a vertical scrollbar is attached: a
        // 10-wide bar at full height.
        content = (RectTransform)UiNode("Content", go.transform, width, height).transform;
        Image barImage = UiImage(go.transform, "Scrollbar", 10, (int)height);
        Scrollbar bar = barImage.gameObject.AddComponent<Scrollbar>();
        bar.targetGraphic = barImage;
        ScrollRect scroll = go.AddComponent<ScrollRect>();
        scroll.content = content;
        scroll.verticalScrollbar = bar;
        return scroll;
    }

    /// <summary>An Animator playing Data/Animators/name, with the AnimationEventSystem its events reach.</summary>
    static Animator UiAnimator(GameObject go, string controller, bool unscaled, bool withEvents)
    {
        Animator animator = go.AddComponent<Animator>();
        animator.runtimeAnimatorController = RuntimeAnimatorController.Load(controller);
        // Unscaled time keeps an animation running while the game is stopped. Normal mode follows
        // game time.
        animator.updateMode = unscaled ? AnimatorUpdateMode.UnscaledTime : AnimatorUpdateMode.Normal;
        if (withEvents)
        {
            // The AnimationEventSystem is added only when events are asked for. Without it, the
            // animator's events have no receiver on this object.
            go.AddComponent<AnimationEventSystem>();
        }
        return animator;
    }

    /// <summary>A special-food banner: tagged FoodEffect, its animation ends with HideSelf.SetInActive.</summary>
    static GameObject UiFoodEffect(Transform parent, string name, string text)
    {
        // The banner is a 500 by 200 image with a size-48 label. It carries the FoodEffect tag and
        // a HideSelf, and starts hidden.
        Image image = UiImage(parent, name, 500, 200);
        GameObject go = image.gameObject;
        UiText(go.transform, name + "Label", text, 48);
        go.tag = "FoodEffect";
        go.AddComponent<HideSelf>();
        UiAnimator(go, "FoodEffect", false, false);
        go.SetActive(false);
        return go;
    }

    static MultiImgae.StageSprite UiStage(string stage, int width, int height)
    {
        MultiImgae.StageSprite data = new MultiImgae.StageSprite();
        data.stage = stage;
        data.sprite = PlaceholderSprite(width, height);
        return data;
    }

    /// <summary>MultiLangImgae with one sprite per language (its LangData struct is private).</summary>
    static void UiLangImage(GameObject go)
    {
        MultiLangImgae multi = go.AddComponent<MultiLangImgae>();
        // The nested type is found as non-public. Its fields lang and img are fetched with plain
        // GetField, which sees only public instance fields, so both must stay public inside it.
        Type dataType = typeof(MultiLangImgae).GetNestedType("LangData", BindingFlags.NonPublic);
        SystemLanguage[] langs =
        {
            SystemLanguage.English, SystemLanguage.ChineseSimplified,
            SystemLanguage.ChineseTraditional, SystemLanguage.Japanese
        };
        // Array.CreateInstance builds an array of the real nested type. SetField can then assign
        // it to a field of that array type, which an object array could not fill.
        Array list = Array.CreateInstance(dataType, langs.Length);
        for (int i = 0; i < langs.Length; i++)
        {
            // Activator gives a boxed copy of the struct. Its fields are set on that box before
            // list.SetValue copies it into the array; a change made after the copy would not reach
            // the array.
            object data = Activator.CreateInstance(dataType);
            dataType.GetField("lang").SetValue(data, langs[i]);
            dataType.GetField("img").SetValue(data, PlaceholderSprite(500, 200));
            list.SetValue(data, i);
        }
        SetField(multi, "m_LangDataList", list);
    }
}
