/*
 * Drives one round of play and the app lifecycle around it. Awake picks the UI language, and Start
 * initialises the platform kits, opens the main menu and loads the saved pot. GameStart resets
 * per-round state and starts food, score and lives, but GameContext.InGame turns true only 0.3 s
 * later in GameStartDelay; GameOver, Pause, Resume and Revive flip that same flag. A pick-up opens
 * a hit count that foods raise through HitFood, and HitComplete turns a zero count into a miss
 * that costs a life and may unlock an add-life food a few seconds later.
 */
using UnityEngine;
using System.Collections;

public class GameManager : HESingleton<GameManager>
{
    [SerializeField]
    private ELanguage m_TestLanguage;

    /// <summary>
    /// Foods hit since the last pick-up; it only grows while m_InCounting is true.
    /// </summary>
    private int m_Count;
    /// <summary>
    /// Pick-ups in this round; it drives FloatMinusTime in PickUp and is zeroed by Reset.
    /// </summary>
    private int m_PickUpTimes;
    public float FloatMinusTime;
    public int ShineAddScore = 4;

    private bool m_InCounting;
    public float FloatMinTime = 3f;
    private bool m_CanProduceAddLifeFood = false;

    /// <summary>
    /// Revives used this round; CanRevive allows one, and Reset sets it back to 0.
    /// </summary>
    private int m_ReviveTimesCurrentTurn = 0;

    private void Awake()
    {
        // Disabling the global logger silences every Debug.Log call in this class as well.
        Debug.logger.logEnabled = false;
        ChooseLanguage();
    }

    private void Start()
    {
        HEGspKit.InitGspKitModel();
        HEGameKit.InitGameKitModel(null);

        HEUIManager<UIDirector>.Instance.ShowUI(UIDirector.UIType.MainMenuUI);

        HESingleton<PotManager>.Instance.LoadPot();
    }

    private void OnApplicationPause(bool isPause)
    {
        // Notifications are scheduled or cleared only when the gift open time is non-zero;
        // otherwise pausing and resuming leave them alone.
        if (HESingleton<GameDataManager>.Instance.GetOpenGiftTime() != 0)
        {
            if (isPause)
            {
                HEPlatform.NotificationMessage(HESingleton<HELocalization>.Instance.Translate("kAppNotification"), 20, true);

                int nextNotify = HESingleton<GameDataManager>.Instance.giftData.GetNextNotificationDuration();
                // A duration of zero or less schedules no gift notification; otherwise it fires at
                // the local device time plus that many seconds.
                if (nextNotify > 0)
                {
                    System.DateTime pushTime = System.DateTime.Now.AddSeconds(nextNotify);
                    HEPlatform.NotificationMessage(HESingleton<HELocalization>.Instance.Translate("kGiftNotification"), pushTime, false);
                }
            }

            else
            {
                // Resuming clears pending notifications, including the ones set when the app was
                // paused.
                HEPlatform.CleanNotification();
            }
        }

    }

    public void GameStart()
    {
        // Reset must run before the loaders and producers below, so they start from cleared game
        // data and context.
        Reset();
        HESingleton<PotManager>.Instance.LoadPot();
        HESingleton<FoodsLoader>.Instance.Load();

        HESingleton<UIManager>.Instance.PanelInGame.StartAutoUpdateScore();
        HESingleton<FoodGenerator>.Instance.StartProduceFood();
        HESingleton<LifeController>.Instance.StartCountLives();

        // Invoke runs on scaled time, so while timeScale is 0 the switch to InGame waits.
        Invoke("GameStartDelay", 0.3f);
        HESingleton<GameDataManager>.Instance.AddPlayTimes();

        // The play count is increased first, so the achievement receives this round's count; the
        // 10th start passes 10.
        CFAchievement.Instance.SetTimes(HESingleton<GameDataManager>.Instance.GetPlayTimes());
        Debug.Log("GameStart");

        HESingleton<GameDataManager>.Instance.appearStatistics.CountAppears(HESingleton<GameDataManager>.Instance.foodData.selectFoods);
    }

    public void GameOver()
    {
        // Makes GameOver run once per round, because later calls return once InGame is cleared. It
        // also returns while paused, since Pause clears InGame.
        if (!GameContext.InGame)
        {
            return;
        }
        Debug.Log("GameOver");
        GameContext.InGame = false;

        HESingleton<AudioManager>.Instance.IncreaseVolume();

        HEUIManager<UIDirector>.Instance.GameOver();
        // stop slow motion when game over
        HESingleton<SlowMotionManager>.Instance.StopSlowMotion();

        CFAchievement.Instance.SetPoints(HESingleton<GameDataManager>.Instance.Score, HESingleton<GameDataManager>.Instance.BestScore);
    }

    public void GameRestart()
    {
        // A restart takes the same path as a fresh start, including the play-count increment.
        GameStart();
    }

    private void GameStartDelay()
    {
        Debug.Log("GameStartDelay");
        GameContext.InGame = true;

        HESingleton<AudioManager>.Instance.LowerVolume();
        // Chopsticks are set to idle here, which is one of the conditions GuidManager waits for
        // before showing a guide popup.
        GameContext.ChopStickStatus = EChopStickStatus.IDLE;

        HESingleton<GuidManager>.Instance.ShowFirstInGame();
    }

    public void Revive()
    {
        // Revive does not call Reset, so score and pick-up count carry on; only the revive counter
        // advances.
        GameContext.InGame = true;
        HESingleton<LifeController>.Instance.Revive();
        HESingleton<FoodGenerator>.Instance.StartProduceFood();

        m_ReviveTimesCurrentTurn++;
    }

    public bool CanRevive()
    {
        return m_ReviveTimesCurrentTurn < 1;
    }

    public void Pause()
    {
        // A timeScale of 0 freezes scaled time, so Invoke and WaitForSeconds timers elsewhere also
        // stall until Resume.
        Time.timeScale = 0;
        GameContext.InGame = false;
        GameContext.IsGamePause = true;

        HEUIManager<UIDirector>.Instance.topHead.DisablePause();
    }

    public void Resume()
    {
        // Resume always restores a speed of 1, even if slow motion had set 0.2 before the pause.
        Time.timeScale = 1;
        GameContext.InGame = true;
        GameContext.IsGamePause = false;

        HEUIManager<UIDirector>.Instance.topHead.EnablePause();
    }

    private void Reset()
    {
        Debug.Log("GameReset");
        m_CanProduceAddLifeFood = false;
        m_ReviveTimesCurrentTurn = 0;
        m_PickUpTimes = 0;
        HESingleton<GameDataManager>.Instance.ResetData();
        HESingleton<FoodGenerator>.Instance.Reset();
        GameContext.Reset();

        FloatMinusTime = 0;
    }

    #region chopsticks
    public void StartCount()
    {
        m_Count = 0;
        m_InCounting = true;
    }

    public void EndCount()
    {
        m_InCounting = false;
    }

    public void HitFood()
    {
        // Hits outside a count window, before PickUp or after EndCount, are ignored.
        if (m_InCounting)
        {
            m_Count++;
        }
    }

    public bool CheckFailed()
    {
        return m_Count == 0;
    }

    public void PickUp()
    {
        StartCount();
        m_PickUpTimes++;
        // m_PickUpTimes / 20 is integer division, so Floor receives a whole number: 19 pick-ups
        // give 0, and 45 give 2.
        FloatMinusTime = Mathf.Floor(m_PickUpTimes / 20);
        HESingleton<GameDataManager>.Instance.statistics.AddPlayerTouch();
    }

    public void HitComplete()
    {
        // A pick-up that hit no food counts as a miss.
        if (!CheckFailed())
        {
            Debug.Log("success");
            GameContext.ChopSticksController.HitSuccess();
        }
        else
        {
            Debug.Log("Miss");

            HESingleton<GuidManager>.Instance.ShowFirstMiss();
            HESingleton<UIManager>.Instance.ShowMiss();
            GameContext.ChopSticksController.HitNothing();

            // ReduceLife is called by name on LifeController 0.4 s later, in scaled time.
            HESingleton<LifeController>.Instance.Invoke("ReduceLife", 0.4f);
            StartCoroutine(SetCanProduceAddLifeFood());
            HESingleton<AudioManager>.Instance.PlayMissEffect();

            HESingleton<GameDataManager>.Instance.statistics.AddPlayerMiss();
        }
    }
    #endregion

    private void Update()
    {
        // These keys call the same entry points as the UI; B and R behave alike, since GameRestart
        // only calls GameStart.
        if (Input.GetKeyDown(KeyCode.B))
        {
            GameStart();
        }
        if (Input.GetKeyDown(KeyCode.R))
        {
            GameRestart();
        }
        if (Input.GetKeyDown(KeyCode.A))
        {
            Pause();
        }
        if (Input.GetKeyDown(KeyCode.S))
        {
            Resume();
        }
    }

    public void PauseFoods()
    {
        // Every tracked food needs a FoodController, because the call goes through GetComponent.
        foreach (GameObject food in HESingleton<FoodGenerator>.Instance.Foods)
        {
            food.GetComponent<FoodController>().PauseMoveFloat();
        }
    }
    public void ResumeFoods()
    {
        foreach (GameObject food in HESingleton<FoodGenerator>.Instance.Foods)
        {
            food.GetComponent<FoodController>().ResumeMoveFloat();
        }
    }

    #region FindFoodNearChopsticks
    public void StartFindFoodNearChopSticks()
    {
        // The flag is cleared here and set by FindFoodNearChopSticks, so HasFoodNearChopSticks
        // reports whether any such call came in since the last clear.
        GameContext.HasFoodNearChopSticks = false;
    }

    public void FindFoodNearChopSticks()
    {
        GameContext.HasFoodNearChopSticks = true;
    }

    public bool HasFoodNearChopSticks()
    {
        return GameContext.HasFoodNearChopSticks;
    }
    #endregion

    public bool IsToProduceGoldenDumpling()
    {
        return (GameContext.GoldenDumplingRemainCount > 0);
    }

    public bool IsToProduceRedPacket()
    {
        // Red packets need both a golden dumpling still remaining and a score of at least 20.
        return IsToProduceGoldenDumpling() && HESingleton<GameDataManager>.Instance.Score >= 20;
    }

    public bool IsToProduceAddLifeFood
    {
        get
        {
            return m_CanProduceAddLifeFood;
        }
        set
        {
            m_CanProduceAddLifeFood = value;
        }
    }

    public IEnumerator SetCanProduceAddLifeFood()
    {
        // The play count taken before the random 3 to 5 s wait shows whether a new round began in
        // the meantime. If one did, the flag is not set, so a miss cannot enable the add-life food
        // in the next round.
        int beginGameTurn = HESingleton<GameDataManager>.Instance.GetPlayTimes();
        yield return new WaitForSeconds(Random.Range(3.0f, 5.0f));
        if (beginGameTurn == HESingleton<GameDataManager>.Instance.GetPlayTimes())
        {
            m_CanProduceAddLifeFood = true;
        }
    }

    private void ChooseLanguage()
    {
        Debug.Log("SystemLanguage: " + Application.systemLanguage);
        // China
        if (HEPlatform.CurrentDeviceLanguage() == SystemLanguage.Chinese || HEPlatform.CurrentDeviceLanguage() == SystemLanguage.ChineseSimplified)
        {
            HESingleton<HELocalization>.Instance.SetLanguage("zh-CN");
        }
        // Taiwan
        else if (HEPlatform.CurrentDeviceLanguage() == SystemLanguage.ChineseTraditional)
        {
            HESingleton<HELocalization>.Instance.SetLanguage("zh-TW");
        }
        // Japan
        else if (HEPlatform.CurrentDeviceLanguage() == SystemLanguage.Japanese)
        {
            HESingleton<HELocalization>.Instance.SetLanguage("ja-JP");
        }
        // Others, English
        else
        {
            HESingleton<HELocalization>.Instance.SetLanguage("en-US");
        }
    }
}
