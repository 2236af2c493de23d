// The start's world half: the game's managers with their data, the pot, the chopsticks, the life HUD,
// the camera and the prefabs (foods, golden dumpling, red packet, add-life food, yummy marker, coin,
// pots), as the Unity scene held them. Sizes are in world units (100 pixels a unit); the camera looks
// at (0, 0) and the carried food ends at (0, -6), the bottom of the screen.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class SceneBuilder
{
    // The pot: foods spawn in the ring between the inner and outer edge (less half a food each side).
    private static readonly Vector3 PotCenter = new Vector3(0, 0.5f, 0);
    private const float PotInnerRadius = 1.1f;
    private const float PotOuterRadius = 3.4f;
    private const int PotPixels = 720;

    // The chopsticks turn about the pot centre; the arm points along its local +x. TopPoint is the tip
    // (it lands on the food when grabbing); the ray from it to DetactPoint crosses the whole ring.
    private const float StickTip = 1.4f;
    private const float StickDetect = 3.6f;

    // Food art by level; the largest food sets the spacing between foods.
    private static readonly int[] FoodPixelsByLevel = { 110, 110, 125, 140 };
    private const int SpecialFoodPixels = 150;
    private const int FaceCount = 14;

    /// <summary>
    /// The scene's UIManager, made here before the UI; SceneBuilder.UI sets its PanelInGame.
    /// </summary>
    public static UIManager UIManagerObject;

    private static FoodData s_FoodData;

    private static void BuildWorld()
    {
        GameObject camera = NewObject("Main Camera");
        camera.transform.position = new Vector3(0, 0, -10);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraController>();

        NewObject("GameManager").AddComponent<GameManager>();
        NewObject("LocalDataManager").AddComponent<LocalDataManager>();
        NewObject("HELocalization").AddComponent<HELocalization>();
        BuildGameData();

        UIManagerObject = NewObject("UIManager").AddComponent<UIManager>();
        NewObject("AdManager").AddComponent<AdManager>();
        NewObject("HEADPromotion").AddComponent<HEADPromotion>();
        NewObject("GuidManager").AddComponent<GuidManager>();
        FontManager fontManager = NewObject("FontManager").AddComponent<FontManager>();
        fontManager.languageFontsList = new List<LanguageFonts>();
        BuildAudio();
        BuildShare();

        GameAchievement achievement = NewObject("GameAchievement").AddComponent<GameAchievement>();
        LoadInto(achievement, "Achievements.json");
        foreach (GameAchievement.AchievementItem item in achievement.achievements)
        {
            FillSprites(item, 100, 100);
        }

        BuildPot();
        BuildChopSticks();
        BuildLife();

        GameObject missPos = NewObject("MissGeneratePos");
        missPos.transform.position = new Vector3(0, -2f, 0);

        NewObject("SlowMotionManager").AddComponent<SlowMotionManager>();
        NewObject("PotManager").AddComponent<PotManager>();
        BuildFoods();
        BuildCoins();
    }

    /// <summary>
    /// GameDataManager and its data holders; PotData is also the scene's PotData singleton.
    /// </summary>
    private static void BuildGameData()
    {
        GameObject root = NewObject("GameDataManager");
        GameDataManager gameData = root.AddComponent<GameDataManager>();

        FoodData foodData = NewObject("FoodData", root.transform).AddComponent<FoodData>();
        LoadInto(foodData, "Foods.json");
        foreach (FoodInfo food in foodData.foods)
        {
            int pixels = FoodPixels(food);
            food.source = PlaceholderSprite(pixels, pixels);
        }
        gameData.foodData = foodData;
        s_FoodData = foodData;

        PotData potData = NewObject("PotData", root.transform).AddComponent<PotData>();
        LoadInto(potData, "Pots.json");
        foreach (PotTheme pot in potData.pots)
        {
            pot.source = PlaceholderSprite(200, 200);
            GameObject prefab = NewPrefab("Pot" + pot.key.Substring(pot.key.Length - 3));
            prefab.AddComponent<SpriteRenderer>().sprite = PlaceholderSprite(PotPixels, PotPixels);
            pot.prefab = prefab;
        }
        gameData.potData = potData;

        GachaData gacha = NewObject("GachaData", root.transform).AddComponent<GachaData>();
        LoadInto(gacha, "Gacha.json");
        gameData.gachaData = gacha;

        DieDialogData dieDialog = NewObject("DieDialog", root.transform).AddComponent<DieDialogData>();
        LoadInto(dieDialog, "DieTips.json");
        gameData.dieDialogData = dieDialog;

        AppearStatistics appear = NewObject("AppearStatistics", root.transform).AddComponent<AppearStatistics>();
        LoadInto(appear, "AppearStatistics.json");
        gameData.appearStatistics = appear;

        AdsData ads = NewObject("AdsData", root.transform).AddComponent<AdsData>();
        LoadInto(ads, "Ads.json");
        gameData.adsData = ads;
    }

    private static void BuildAudio()
    {
        GameObject root = NewObject("AudioManager");
        AudioManager audio = root.AddComponent<AudioManager>();
        SetField(audio, "m_BgMusics", new List<AudioSource> { NewAudio("BgMusic1", root.transform, 90f), NewAudio("BgMusic2", root.transform, 80f) });
        SetField(audio, "m_GetFoodSounds", new List<AudioSource> { NewAudio("GetFood1", root.transform, 0.5f), NewAudio("GetFood2", root.transform, 0.5f) });
        SetField(audio, "m_PerfectSound", NewAudio("Perfect", root.transform, 1f));
        SetField(audio, "m_MissSound", NewAudio("Miss", root.transform, 0.5f));
        SetField(audio, "m_BtnClickSound", NewAudio("BtnClick", root.transform, 0.2f));
        SetField(audio, "m_GachaSound", NewAudio("Gacha", root.transform, 1.5f));
        SetField(audio, "m_GiftSound", NewAudio("Gift", root.transform, 1f));
        SetField(audio, "m_LoginRewardSound", NewAudio("LoginReward", root.transform, 1f));
        SetField(audio, "m_SelectFoodSound", NewAudio("SelectFood", root.transform, 0.3f));
    }

    /// <summary>
    /// ShareManager and the share picture: a card with its own camera, a label, a score, an achievement
    /// title, the app icon, and a background image whose stage follows the score band.
    /// </summary>
    private static void BuildShare()
    {
        GameObject root = NewObject("ShareManager");
        ShareManager share = root.AddComponent<ShareManager>();
        SetField(share, "m_AppIcon", new Texture2D(128, 128));
        SetField(share, "m_ShareImg", new Texture2D(720, 720));

        GameObject card = NewObject("ShareScreenShot", null, 100, 0);
        card.AddComponent<Image>().sprite = PlaceholderSprite(720, 720);
        MultiImgae stages = card.AddComponent<MultiImgae>();
        List<MultiImgae.StageSprite> stageList = new List<MultiImgae.StageSprite>();
        foreach (string stage in new[] { "Normal", "Score1", "Score2", "Score3", "Score4", "Score5", "Score6", "Achievement" })
        {
            stageList.Add(new MultiImgae.StageSprite { stage = stage, sprite = PlaceholderSprite(720, 720) });
        }
        stages.stages = stageList.ToArray();

        ShareScreenShotController controller = card.AddComponent<ShareScreenShotController>();
        GameObject shareCamera = NewObject("ShareCamera", card.transform);
        shareCamera.transform.localPosition = new Vector3(0, 0, -10);
        controller.m_camera = shareCamera.AddComponent<Camera>();
        controller.width = 720;
        controller.height = 720;
        SetField(controller, "m_Label", NewObject("Label", card.transform, 0, -2).AddComponent<Text>());
        SetField(controller, "m_Score", NewObject("Score", card.transform, 0, 0).AddComponent<Text>());
        SetField(controller, "m_AchievementTitle", NewObject("AchievementTitle", card.transform, 0, 1).AddComponent<Text>());
        GameObject icon = NewObject("Icon", card.transform, 0, 2);
        icon.AddComponent<Image>().sprite = PlaceholderSprite(128, 128);
        SetField(controller, "m_IconImage", icon);
        SetField(share, "m_ShareScreenShotController", controller);
    }

    /// <summary>
    /// The pot with its edge points, the container of the current pot (it must hold one) and of the
    /// foods, the slow-motion focus and its marker.
    /// </summary>
    private static void BuildPot()
    {
        GameObject scene = NewObject("Scene");
        scene.transform.position = PotCenter;
        NewObject("PotCenter", scene.transform);
        NewObject("InnerEdgePoint", scene.transform, PotInnerRadius, 0);
        NewObject("OutterEdgePoint", scene.transform, PotOuterRadius, 0);

        GameObject potContainer = NewObject("PotContainer", scene.transform);
        potContainer.AddComponent<SlowMotionItemController>();
        NewSprite("Pot001", potContainer.transform, PotPixels, PotPixels);

        NewObject("FoodContainer", scene.transform);
        NewObject("FocusPoint", scene.transform);
        NewSprite("ImgSlowEffect", scene.transform, 300, 300);
    }

    /// <summary>
    /// ChopSticks (turns about the pot centre) / Sticks (small extra turn) / Arm (moves along x; tagged
    /// Arm; the grabbed food is put under it) with TopPoint, DetactPoint, PreJudgeGetFood and the two
    /// sticks under OpenCloseSticksController.
    /// </summary>
    private static void BuildChopSticks()
    {
        GameObject root = NewObject("ChopSticks");
        root.transform.position = PotCenter;
        root.transform.localEulerAngles = new Vector3(0, 0, 90);
        root.AddComponent<ChangeArmController>();
        root.AddComponent<ChopSticksMoveController>();
        root.AddComponent<ChopSticksController>();

        GameObject sticks = NewObject("Sticks", root.transform);
        GameObject arm = NewObject("Arm", sticks.transform);
        arm.tag = "Arm";
        NewObject("TopPoint", arm.transform, StickTip, 0);
        NewObject("DetactPoint", arm.transform, StickDetect, 0);
        NewObject("PreJudgeGetFood", arm.transform).AddComponent<PreJudgeGetFood>();

        GameObject openClose = NewObject("Chopsticks", arm.transform);
        openClose.AddComponent<OpenCloseSticksController>();
        int length = (int)(StickTip * 100);
        NewSprite("LeftStick", openClose.transform, length, 8, StickTip / 2, 0.06f);
        NewSprite("RightStick", openClose.transform, length, 8, StickTip / 2, -0.06f);
    }

    /// <summary>
    /// The life HUD at the top left: three hearts on, three off.
    /// </summary>
    private static void BuildLife()
    {
        GameObject root = NewObject("LifeController", null, -2.6f, 5.6f);
        root.AddComponent<LifeController>();
        GameObject on = NewObject("LifeOn", root.transform);
        GameObject off = NewObject("LifeOff", root.transform);
        for (int i = 0; i < 3; i++)
        {
            NewSprite("Life" + (i + 1), on.transform, 50, 50, i * 0.6f, 0);
            NewSprite("Life" + (i + 1), off.transform, 50, 50, i * 0.6f, 0);
        }
    }

    /// <summary>
    /// FoodGenerator with the special prefabs, FoodsLoader with one prefab per food ("001" for
    /// hotpot_food_001 ...).
    /// </summary>
    private static void BuildFoods()
    {
        GameObject root = NewObject("FoodGenerator");
        FoodGenerator generator = root.AddComponent<FoodGenerator>();
        SetField(generator, "m_AnimatorController", RuntimeAnimatorController.Load("Food"));
        SetField(generator, "m_MaxFoodSprite", NewSprite("MaxFoodSprite", root.transform, SpecialFoodPixels, SpecialFoodPixels));
        SetField(generator, "m_CreateFoodSounds", new List<AudioSource> { NewAudio("CreateFood1", root.transform, 0.5f), NewAudio("CreateFood2", root.transform, 0.5f) });
        generator.Faces = new List<Sprite>();
        for (int i = 0; i < FaceCount; i++)
        {
            generator.Faces.Add(PlaceholderSprite(60, 30));
        }

        GameObject yummy = NewPrefab("Yummy");
        yummy.AddComponent<SpriteRenderer>().sprite = PlaceholderSprite(90, 40);
        yummy.AddComponent<Animator>().runtimeAnimatorController = RuntimeAnimatorController.Load("Yummy");
        yummy.AddComponent<HideSelf>();
        SetField(generator, "m_YummyPrefab", yummy);

        GameObject golden = NewFoodPrefab("GoldenDumpling", 120, false);
        golden.AddComponent<FoodGoldenDumplingLifeCircleController>();
        golden.GetComponent<FoodFormation>().GoldAdd = 5;
        SetField(generator, "m_GoldenDumplingPrefab", golden);

        GameObject redPacket = NewFoodPrefab("RedPacket", 130, false);
        redPacket.AddComponent<FoodGoldenDumplingLifeCircleController>();
        SetField(generator, "m_RedPacketPrefab", redPacket);

        GameObject addLife = NewFoodPrefab("AddLifeFood", 120, false);
        addLife.AddComponent<FoodAddLifeLifeCircleController>();
        addLife.GetComponent<FoodFormation>().LifeAdd = 1;
        SetField(generator, "m_AddLifeFoodPrefab", addLife);

        FoodsLoader loader = NewObject("FoodsLoader").AddComponent<FoodsLoader>();
        foreach (FoodInfo food in s_FoodData.foods)
        {
            string name = food.key.Substring("hotpot_food_".Length);
            GameObject prefab = NewFoodPrefab(name, FoodPixels(food), true);
            prefab.AddComponent<FoodNormalLifeCircleController>();
            // The ghost-like food that fades in and out until it is caught.
            if (name == "010")
            {
                prefab.AddComponent<CalabashSixthBrotherController>();
            }
            loader.foodPrefabs.Add(prefab);
        }
    }

    /// <summary>
    /// A food: the root moves and scores; child 0 "model" holds the animator (rise, idle, sink, bite),
    /// the animation events and the float state, with the water sprites "reflection" and "down" and the
    /// faces under "upper/face"; child 1 "judge" is the square collider that the
    /// chopsticks' ray hits (its parent is the food); the only collider kind in the scene, so the ray's
    /// mask of -1 (no "Food" layer exists here) finds only foods.
    /// </summary>
    private static GameObject NewFoodPrefab(string name, int pixels, bool faces)
    {
        GameObject root = NewPrefab(name);
        root.AddComponent<FoodController>();
        MoveController move = root.AddComponent<MoveController>();
        move.m_Radius = 0.15f;
        move.m_Speed = 0.1f;
        root.AddComponent<FoodAnimController>();
        root.AddComponent<FoodFormation>();
        if (faces)
        {
            root.AddComponent<FoodFaceController>();
        }

        GameObject model = NewObject("model", root.transform);
        model.AddComponent<Animator>().runtimeAnimatorController = RuntimeAnimatorController.Load("Food");
        model.AddComponent<AnimationEventSystem>();
        model.AddComponent<FloatController>();
        NewSprite("reflection", model.transform, pixels + 20, pixels / 3, 0, -pixels / 250f);
        NewSprite("down", model.transform, pixels, pixels / 2, 0, -pixels / 400f);
        SpriteRenderer upper = NewSprite("upper", model.transform, pixels, pixels);
        GameObject face = NewObject("face", upper.transform);
        for (int i = 0; i < FaceCount; i++)
        {
            NewSprite("face" + i.ToString("00"), face.transform, pixels / 2, pixels / 4);
        }

        GameObject judge = NewObject("judge", root.transform);
        judge.layer = LayerMask.NameToLayer("Food");
        float half = pixels / 200f;
        PolygonCollider2D collider = judge.AddComponent<PolygonCollider2D>();
        collider.points = new[] { new Vector2(-half, -half), new Vector2(half, -half), new Vector2(half, half), new Vector2(-half, half) };
        judge.AddComponent<FoodGetJudge>();
        judge.AddComponent<FoodTouchController>();
        return root;
    }

    private static int FoodPixels(FoodInfo food)
    {
        if (food.special)
        {
            return SpecialFoodPixels;
        }
        return FoodPixelsByLevel[Mathf.Clamp(food.level, 1, 3)];
    }

    /// <summary>
    /// CoinGenerator and the coin: a coin sprite with the "+N" count picture under "img_count" (the
    /// counts the game asks for: 5 for a golden dumpling, 6 to 10 for a red packet).
    /// </summary>
    private static void BuildCoins()
    {
        GameObject root = NewObject("CoinGenerator");
        CoinGenerator generator = root.AddComponent<CoinGenerator>();
        SetField(generator, "m_CreateCoinSound", NewAudio("CreateCoin", root.transform, 0.5f));

        GameObject coin = NewPrefab("Coin");
        coin.AddComponent<SpriteRenderer>().sprite = PlaceholderSprite(80, 80);
        NewSprite("img_count", coin.transform, 60, 40, 0.6f, 0);
        CoinController controller = coin.AddComponent<CoinController>();
        List<CoinCountSprite> counts = new List<CoinCountSprite>();
        for (int count = 5; count <= 10; count++)
        {
            counts.Add(new CoinCountSprite { count = count, sprite = PlaceholderSprite(60, 40) });
        }
        SetField(controller, "coinCountSprites", counts);
        SetField(generator, "m_CoinPrefab", coin);
    }
}
