/*
 * Holds the current run's score, best score and gold in memory, and passes most other player state
 * (gifts, login rewards, guides, appraisal prompts, counters, flags) through to LocalDataManager,
 * which stores it. Awake runs ResetData, then InitLocalData, then GetRemoteConfig, so stored
 * values are loaded before the remote ads config is requested. Start then saves statistics once
 * per second. Counter methods read the stored value, change it and write it straight back, so they
 * keep no copy of their own. ClearAll wipes stored data and re-runs the two load steps. The
 * GiftData and Statistics objects are rebuilt each time InitLocalData runs.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Instance comes from HESingleton, and GiftData reaches this manager through
/// GameDataManager.Instance.
/// </summary>
public class GameDataManager : HESingleton<GameDataManager>
{
    /// <summary>
    /// Score of the current run only; ResetData sets it to 0 and it is never written to storage.
    /// </summary>
    private int m_Score = 0;
	private int m_Gold = 0;
    /// <summary>
    /// Set by AddScore once the run beats the stored best, and cleared by ResetData. CanRevive and
    /// CanAppraise both read it.
    /// </summary>
    private bool m_HaveBestScore;

    /// <summary>
    /// Dereferenced by InitLocalData without a null check, so it must already be set when Awake
    /// runs.
    /// </summary>
    public FoodData foodData;

    private GiftData m_GiftData;

    /// <summary>
    /// If left empty, InitLocalData fills it by finding a scene object named "DieDialog".
    /// </summary>
    [SerializeField]
    private DieDialogData m_DieDialogData;

    [SerializeField]
    private GachaData m_GachaData;
    [SerializeField]
    private PotData m_PotData;
    [SerializeField]
    private AppearStatistics m_AppearStatistics;
    public AdsData adsData;
    private Statistics m_Statistics;
    private List<string> m_BattleFoods;
    private int m_BestScore;
    /// <summary>
    /// Golden-dumpling tracking: the target score inside the current tens bracket and that bracket.
    /// Both start at -1, so the first AddScore always picks a target.
    /// </summary>
    private int m_NextGoldDumplingScore = -1;
    private int m_LastScoreTenDigit = -1;

    public int Score
    {
        get
        {
            return m_Score;
        }
    }

	public int gold
	{
		set{
			m_Gold = value;
		}
		get{
			return m_Gold;
		}
	}

    public bool haveBestScore
    {
        set
        {
            m_HaveBestScore = value;
        }
        get
        {
            return m_HaveBestScore;
        }
    }

	public int BestScore
	{
		get
		{
			return m_BestScore;
		}
	}

    /// <summary>
    /// Not cached: each get and set goes straight to stored data.
    /// </summary>
    public bool EnableMusic
    {
        get
        {
            return LocalDataManager.Instance.IsMusicEnabled();
        }

        set
        {
            LocalDataManager.Instance.EnableMusic(value);
        }
    }

    public GiftData  giftData
    {
        get
        {
            return m_GiftData;
        }
        set
        {
            m_GiftData = value;
        }
    }

    public DieDialogData dieDialogData
    {
        get
        {
            return m_DieDialogData;
        }

        set
        {
            m_DieDialogData = value;
        }
    }

    public GachaData gachaData
    {
        get
        {
            return m_GachaData;
        }

        set
        {
            m_GachaData = value;
        }
    }

    public PotData potData
    {
        get
        {
            return m_PotData;
        }

        set
        {
            m_PotData = value;
        }
    }

    public Statistics statistics
    {
        get
        {
            return m_Statistics;
        }

        set
        {
            m_Statistics = value;
        }
    }

    public AppearStatistics appearStatistics
    {
        get
        {
            return m_AppearStatistics;
        }

        set
        {
            m_AppearStatistics = value;
        }
    }

    /// <summary>
    /// Order matters: ResetData and InitLocalData load stored values before GetRemoteConfig starts
    /// the config request.
    /// </summary>
    private void Awake()
    {
        ResetData();
        InitLocalData();
        GetRemoteConfig();
    }

    // Use this for initialization
    void Start()
    {
        // First call after 1 s, then every second. The method is named by string, so renaming
        // SaveStatisticsTimer stops the saves without a compile error.
        InvokeRepeating("SaveStatisticsTimer",1, 1f);
    }

    public void ResetData()
    {
        Debug.Log("GameData Reset");
        m_Score = 0;
        // Best score and gold are reloaded from storage; only the run state is zeroed.
        m_BestScore = LocalDataManager.Instance.GetBestScore();
        m_HaveBestScore = false;
        m_Gold = LocalDataManager.Instance.GetGold();
    }

    public void InitLocalData()
    {
        //food
        foodData.myFoods = LocalDataManager.Instance.GetMyFoodList();
        foodData.selectFoods = LocalDataManager.Instance.GetSelectFoodList();
        foodData.newFoods = LocalDataManager.Instance.GetNewFoodList();

        //login reward
        if (m_DieDialogData == null)
        {
            m_DieDialogData = GameObject.Find("DieDialog").GetComponent<DieDialogData>();
        }
        

        // 0 is the stored default, meaning the look time was never written. On that first launch
        // the full loginFoods list becomes the remaining rewards and is saved.
        if (LocalDataManager.Instance.GetLookLoginRewardTime() == 0)
        {
            //first
            foodData.loginLeftFoods = foodData.loginFoods;

            LocalDataManager.Instance.SetLoginRewardLeftList(foodData.loginLeftFoods);
        }
        else
        {
            //second
            foodData.loginLeftFoods = LocalDataManager.Instance.GetLoginRewardLeftList();
            foodData.CheckLoginReward();
        }

        //gift
        m_GiftData = new GiftData();

        //first Day
        if (LocalDataManager.Instance.GetFirstPlayTime() == 0)
        {
            // Written only once. IsFirstDay and GetPlayTime both measure from this stamp.
            LocalDataManager.Instance.SetFirstPlayTime(System.DateTime.Now.Ticks);

        }

        // A fresh Statistics is loaded here and written back each second by SaveStatisticsTimer.
        m_Statistics = new Statistics();
        m_Statistics.Load();
    }

    public void GetRemoteConfig()
    {
        NetConfig.Instance.GetAppConfig((result,data) => {
            // Any result other than "success" leaves adsData as it was.
            if(result == "success")
            {
                adsData.UpdateInterstitialData(data);
            }
        });

    }

    /// <summary>
    /// Adds to the run score, saves a new best at once, and picks golden-dumpling targets per tens
    /// bracket.
    /// </summary>
    public void AddScore(int score)
    {
        m_Score += score;
        if (m_Score > m_BestScore)
        {
            m_BestScore = m_Score;
            LocalDataManager.Instance.SetBestScore(m_BestScore);
            m_HaveBestScore = true;
        }

        if(m_Score/10 != m_LastScoreTenDigit) //every 10 score, gen random score to popup golden dumpling
        {
            m_LastScoreTenDigit = m_Score / 10;
            // Random.Range(int, int) excludes its upper bound, so the target is 5, 6 or 7 past the
            // bracket start. Example: a score of 23 gives bracket 2 and a target of 25, 26 or 27.
            m_NextGoldDumplingScore = m_Score / 10 * 10 + UnityEngine.Random.Range(5, 8);
        }

        // Equality check: a single add that steps over the target without landing on it does not
        // set the count.
        if (m_Score == m_NextGoldDumplingScore)
        {
            GameContext.GoldenDumplingRemainCount = 3;
        }

        
    }

    public void AddGold(int gold)
    {
        m_Gold += gold;
        LocalDataManager.Instance.SetGold(m_Gold);
    }

    /// <summary>
    /// Random.Range(0, 10) yields 0–9, and values 5–9 pass, giving a 50% chance. Example without a
    /// new best: 10 never revives, 12 revives half the time, 16 always does.
    /// </summary>
    public bool CanRevive()
    {
        return m_HaveBestScore || m_Score > 15 || (m_Score > 10 && UnityEngine.Random.Range(0, 10) > 4);
    }

    /// <summary>
    /// Returns false once the player has appraised. On the first showing it needs more than 8
    /// points. On the second it needs a new best on a later day than the last showing. From the
    /// third showing on it returns false.
    /// </summary>
    public bool CanAppraise()
    {
        if(LocalDataManager.Instance.GetAppraised())
        {
            return false;
        }

        int times = LocalDataManager.Instance.GetAppraiseShowTimes();

        if(times == 0 && m_Score > 8)
        {
            return true;
        }else if(times == 1 && m_HaveBestScore)
        {
            var preShowTime = new System.DateTime(LocalDataManager.Instance.GetAppraiseShowTime());
            var now = System.DateTime.Now;
            // True when any date part of now is greater than the last showing's. Example: shown on
            // the 10th and checked on the 11th of the same month gives 11 > 10; checked again on
            // the 10th gives false.
            if (now.Year > preShowTime.Year || now.Month > preShowTime.Month || now.Day > preShowTime.Day)
            {
                return true;
            }
        }
        return false;
    }

    public void Appraised()
    {
        LocalDataManager.Instance.SetAppraised(true);
    }

    /// <summary>
    /// Bumps the showing count and stamps the time that CanAppraise compares against.
    /// </summary>
    public void AddAppraiseShowTimes()
    {
        int times = LocalDataManager.Instance.GetAppraiseShowTimes();
        LocalDataManager.Instance.SetAppraiseShowTimes(times + 1);
        LocalDataManager.Instance.SetAppraiseShowTime(System.DateTime.Now.Ticks);
    }

    public int GetOpenGiftTimes()
    {
        return LocalDataManager.Instance.GetOpenGiftTimes();
    }

    public long GetOpenGiftTime()
    {
        return LocalDataManager.Instance.GetOpenGiftTime();
    }


    public void AddOpenGiftTimes()
    {
        m_GiftData.AddOpenGiftTimes();
    }

    public void SetLoginRewardTime(long time)
    {
        LocalDataManager.Instance.SetLoginRewardTime(time);
    }

    public long GetLoginRewardTime()
    {
        return LocalDataManager.Instance.GetLoginRewardTime();
    }

    public long GetLookLoginRewardTime()
    {
        return LocalDataManager.Instance.GetLookLoginRewardTime();
    }

    public void SetLookLoginRewardTime(long time)
    {
        LocalDataManager.Instance.SetLookLoginRewardTime(time);
    }

    /// <summary>
    /// GuideType values act as bit flags OR-ed into one stored mask. Example: a stored 1 and a type
    /// of value 4 give 5. No method here clears a bit.
    /// </summary>
    public void SetGuide(GuideType type)
    {
        uint guide = LocalDataManager.Instance.GetGuideData();
        guide |= (uint)type;

        LocalDataManager.Instance.SetGuideData(guide);
    }

    /// <summary>
    /// True if any bit of the type is set in the stored mask.
    /// </summary>
    public bool IsGuided(GuideType type)
    {
        uint guide = LocalDataManager.Instance.GetGuideData();
        return (guide & (uint)type) != 0;
    }

    public int GetPlayTimes()
    {
        return LocalDataManager.Instance.GetPlayTimes();
    }

    public void AddPlayTimes()
    {
        int times = LocalDataManager.Instance.GetPlayTimes();

        LocalDataManager.Instance.SetPlayTimes(times + 1);
    }

    /// <summary>
    /// Compares calendar dates only. A never-written stamp of 0 is year 1, so the result is false.
    /// </summary>
    public bool IsFirstDay()
    {

        
        long time = LocalDataManager.Instance.GetFirstPlayTime();

        var firstPlay = new System.DateTime(time);
        var now = System.DateTime.Now;

        return now.Year == firstPlay.Year && now.Month == firstPlay.Month && now.Day == firstPlay.Day;
    }

    /// <summary>
    /// Seconds since first play. A tick is 100 ns, so 36,000,000,000 ticks × 1e-7 gives 3600.
    /// </summary>
    public int GetPlayTime()
    {
        long time = LocalDataManager.Instance.GetFirstPlayTime();
        return (int)((System.DateTime.Now.Ticks - time) * 0.0000001f);
    }

    public void AddGachaTimes()
    {
        int gachaTimes = LocalDataManager.Instance.GetGachaTimes();

        LocalDataManager.Instance.SetGachaTimes(gachaTimes + 1);
    }

    public void ResetGachaUnlockFoodTimes()
    {
        LocalDataManager.Instance.SetGachaUnlockFoodTimes(0);
    }

    public void AddGachaUnlockFoodTimes()
    {
        int times = LocalDataManager.Instance.GetGachaUnlockFoodTimes();
        LocalDataManager.Instance.SetGachaUnlockFoodTimes(times + 1);
    }

    public int GetGachaUnlockFoodTimes()
    {
        return LocalDataManager.Instance.GetGachaUnlockFoodTimes();
    }

    /// <summary>
    /// Deletes all PlayerPrefs, then reloads the in-memory fields and rebuilds the gift and
    /// statistics objects from the now-empty store.
    /// </summary>
    public void ClearAll()
    {
        PlayerPrefs.DeleteAll();
        ResetData();
        InitLocalData();
    }

    /// <summary>
    /// One stored flag per bundle id.
    /// </summary>
    public bool IsUsedPromotion(string bundlerId)
    {
        return LocalDataManager.Instance.IsUsedPromotion(bundlerId);
    }
    public void SetUsedPromotion(string bundleId)
    {
        LocalDataManager.Instance.SetUsedPromotion(bundleId);
    }

    public void SetSelectedPotKey(string potKey)
    {
        LocalDataManager.Instance.SetSelectedPotKey(potKey);
    }

    public string GetSelectedPotKey()
    {
        return LocalDataManager.Instance.GetSelectedPotKey();
    }

    public bool IsAchievementVisitedInGameOver()
    {
        return LocalDataManager.Instance.IsAchievementVisitedInGameOver();
    }

    public void SetAchievementVisitedInGameOver()
    {
        LocalDataManager.Instance.SetAchievementVisitedInGameOver();
    }

    public bool IsRemoveAd()
    {
        return LocalDataManager.Instance.IsRemoveAd();
    }

    public void SetRemoveAd()
    {
        LocalDataManager.Instance.SetRemoveAd();
    }

    /// <summary>
    /// Reached only through the InvokeRepeating call in Start.
    /// </summary>
    private void SaveStatisticsTimer()
    {
        m_Statistics.SaveData();
    }
}
