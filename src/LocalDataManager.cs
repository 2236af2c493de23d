/*
 * Stores player settings and counters through ObscuredPrefs, one fixed key per value. Each value
 * has a paired Get and Set method, and none of them caches. A getter returns its default (0,
 * false, an empty list or a fixed id) only while its key has never been written. Times are kept as
 * DateTime ticks, with 0 meaning never set. Lists are flattened to one tab-separated string and
 * split back on read. Per-id flags append the id to a prefix key.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;
using UnityEngine;

public class LocalDataManager : HESingleton<LocalDataManager>
{
    /// <summary>
    /// Storage key names. Changing any of them makes values saved under the old name unreachable.
    /// </summary>
    private static string KBestScore = "frwe,o";
	private static string m_EnableMusicKey = "ore4ht8";
	private static string m_GoldKey = "dsffweew";
    private static string m_IsUsedPromotionKey = "15ewjkof";
    private static string m_AppraisedKey = "dfsfsfsfd";
    private static string m_AppraiseShowTimesKey = "erwsett";
    private static string m_AppraiseShowTimeKey = "pooosdfd";
    private static string m_MyFoodListKey = "kjkjkldsfs";
    private static string m_SelectFoodListKey = "errtssq";
    private static string m_NewFoodListKey = "ikhjhfyy";
    private static string m_OpenGiftTimesKey = "fsdfdsfeww";
    private static string m_OpenGiftTimeKey = "fdsfsffseeww";
    private static string m_ResetGiftDataTimeKey = "dfsfsfsrrrrf";
    private static string m_LoginRewardLeftKey = "iiowoueire";
    private static string m_LoginRewardTimeKey = "eerssssseee";
    private static string m_LookLoginRewardTimeKey = "ooopppiiiuuu";
    private static string m_GuideDataKey = "eujdfslfneeew";
    private static string m_PlayTimesKey = "dfswwdfrwaaejjki";
    private static string m_FirstPlayTimeKey = "e5444wwrssww";
    private static string m_GachaTimesKey = "fdfdsfwwww"; 
    private static string m_GachaUnlockFoodTimesKey = "mnhioll087hhhd";
    private static string m_SelectedPotKey = "wererhhjnvv3";
    private static string m_VisitedPotKey = "ssffttehjklolop[;;";
    private static string m_StaticsticsKey = "mklopuuttw";

    /// <summary>
    /// Prefix keys: the id is appended, so each achievement id gets its own stored flag.
    /// </summary>
    private static string m_AchievementCompleteKey = "achriiuussee_";
    private static string m_AchievementVisitedKey = "ikkujjhyhhgtggg_";
    private static string m_AchievementVisitedInGameOberKey = "dfdfsooujjhnvbbfgs";
    private static string m_AchievementUnlockListKey = "kijnbchdyfbg64gfggshs";

    private static string m_Unlock100FoodKey = "ikkjuhhssskfjvmbnfhfyrytti7yy";
    private static string m_RemoveAdKey = "jjnnhgbgvccdf;[''088";

    public void SetBestScore(int score)
    {
        ObscuredPrefs.SetInt(KBestScore, score);
    }

    public int GetBestScore()
    {
        return ObscuredPrefs.GetInt(KBestScore, 0);
    }

    public int GetGold()
    {
        return ObscuredPrefs.GetInt(m_GoldKey, 0);
    }

    public void SetGold(int gold)
    {
        ObscuredPrefs.SetInt(m_GoldKey, gold);
    }

    public bool GetAppraised()
    {
        return ObscuredPrefs.GetBool(m_AppraisedKey, false);
    }

    public void SetAppraised(bool appraised)
    {
        ObscuredPrefs.SetBool(m_AppraisedKey, appraised);
    }

    public int GetAppraiseShowTimes()
    {
        return ObscuredPrefs.GetInt(m_AppraiseShowTimesKey, 0);
    }

    public void SetAppraiseShowTimes(int times)
    {
        ObscuredPrefs.SetInt(m_AppraiseShowTimesKey, times);
    }

    public long GetAppraiseShowTime()
    {
        return ObscuredPrefs.GetLong(m_AppraiseShowTimeKey,0);
    }

    public void SetAppraiseShowTime(long time)
    {
        ObscuredPrefs.SetLong(m_AppraiseShowTimeKey, time);
    }

    /// <summary>
    /// Starts with three fixed food ids until the list is first saved. Trim is applied only in this
    /// reader.
    /// </summary>
    public List<string> GetMyFoodList()
    {
        string list = ObscuredPrefs.GetString(m_MyFoodListKey, "hotpot_food_001\thotpot_food_002\thotpot_food_003");
        // Needed because splitting an empty string yields one empty id rather than none.
        if(list.Length == 0)
        {
            return new List<string>();
        }

        string[] ids = list.Trim().Split('\t');
        return new List<string>(ids);
    }

    /// <summary>
    /// Joins with tabs, e.g. ["a","b"] becomes "a\tb". An empty list saves "", which reads back as
    /// an empty list, not the default three. An id containing a tab would read back as two entries.
    /// </summary>
    public void SetMyFoodList(List<string> list)
    {
        string str = string.Empty;
        for (int i = 0; i < list.Count;i++ )
        {
            str += (i == 0?string.Empty : "\t") + list[i];
        }
        ObscuredPrefs.SetString(m_MyFoodListKey, str);
    }

    public List<string> GetSelectFoodList()
    {
        string list = ObscuredPrefs.GetString(m_SelectFoodListKey, "hotpot_food_001\thotpot_food_002\thotpot_food_003");
        if (list.Length == 0)
        {
            return new List<string>();
        }

        // No Trim here, so whitespace at either end stays in the first or last id.
        string[] ids = list.Split('\t');
        return new List<string>(ids);
    }

    public void SetSelectFoodList(List<string> list)
    {
        string str = string.Empty;
        for (int i = 0; i < list.Count; i++)
        {
            str += (i == 0 ? string.Empty : "\t") + list[i];
        }
        ObscuredPrefs.SetString(m_SelectFoodListKey, str);
    }

    /// <summary>
    /// Defaults to empty, unlike the owned and selected lists.
    /// </summary>
    public List<string> GetNewFoodList()
    {
        string list = ObscuredPrefs.GetString(m_NewFoodListKey, string.Empty);
        if (list.Length == 0)
        {
            return new List<string>();
        }

        string[] ids = list.Split('\t');
        return new List<string>(ids);
    }

    public void SetNewFoodList(List<string> list)
    {
        string str = string.Empty;
        for (int i = 0; i < list.Count; i++)
        {
            str += (i == 0 ? string.Empty : "\t") + list[i];
        }
        ObscuredPrefs.SetString(m_NewFoodListKey, str);
    }

    public int GetOpenGiftTimes()
    {
        return ObscuredPrefs.GetInt(m_OpenGiftTimesKey, 0);
    }

    public void SetOpenGiftTimes(int times)
    {
        ObscuredPrefs.SetInt(m_OpenGiftTimesKey, times);
    }

    /// <summary>
    /// Ticks of the last gift open. With the default of 0, GiftData treats the elapsed time as
    /// enormous and allows the first gift.
    /// </summary>
    public void SetOpenGiftTime(long time)
    {
        ObscuredPrefs.SetLong(m_OpenGiftTimeKey, time);
    }

    public long GetOpenGiftTime()
    {
        return ObscuredPrefs.GetLong(m_OpenGiftTimeKey, 0);
    }

    public void SetResetGiftDataTime(long time)
    {
        ObscuredPrefs.SetLong(m_ResetGiftDataTimeKey, time);
    }

    public long GetResetGiftDataTime()
    {
        return ObscuredPrefs.GetLong(m_ResetGiftDataTimeKey, 0);
    }

    /// <summary>
    /// Remaining login reward ids, in the same tab format as the food lists.
    /// </summary>
    public List<string> GetLoginRewardLeftList()
    {
        string list = ObscuredPrefs.GetString(m_LoginRewardLeftKey, string.Empty);
        if (list.Length == 0)
        {
            return new List<string>();
        }

        string[] ids = list.Split('\t');
        return new List<string>(ids);
    }

    public void SetLoginRewardLeftList(List<string> list)
    {
        string str = string.Empty;
        for (int i = 0; i < list.Count; i++)
        {
            str += (i == 0 ? string.Empty : "\t") + list[i];
        }
        ObscuredPrefs.SetString(m_LoginRewardLeftKey, str);
    }

    public void SetLoginRewardTime(long time)
    {
        ObscuredPrefs.SetLong(m_LoginRewardTimeKey, time);
    }

    public long GetLoginRewardTime()
    {
        return ObscuredPrefs.GetLong(m_LoginRewardTimeKey, 0);
    }

    public void SetLookLoginRewardTime(long time)
    {
        ObscuredPrefs.SetLong(m_LookLoginRewardTimeKey, time);
    }

    /// <summary>
    /// GameDataManager treats the default 0 as first launch and seeds the remaining login rewards.
    /// </summary>
    public long GetLookLoginRewardTime()
    {
        return ObscuredPrefs.GetLong(m_LookLoginRewardTimeKey, 0);
    }

    public void EnableMusic(bool IsEnabled)
    {
        ObscuredPrefs.SetBool(m_EnableMusicKey, IsEnabled);
    }

    /// <summary>
    /// Music is on until it is turned off.
    /// </summary>
    public bool IsMusicEnabled()
    {
        return ObscuredPrefs.GetBool(m_EnableMusicKey, true);
    }

    /// <summary>
    /// Despite the parameter name, this holds the guide bit mask built by GameDataManager.SetGuide.
    /// </summary>
    public void SetGuideData(uint time)
    {
        ObscuredPrefs.SetUInt(m_GuideDataKey, time);
    }

    public uint GetGuideData()
    {
        return ObscuredPrefs.GetUInt(m_GuideDataKey, 0);
    }

    public int GetPlayTimes()
    {
        return ObscuredPrefs.GetInt(m_PlayTimesKey, 0);
    }

    public void SetPlayTimes(int times)
    {
        ObscuredPrefs.SetInt(m_PlayTimesKey, times);
    }

    /// <summary>
    /// Written once by InitLocalData; both first-day and play-time checks read it.
    /// </summary>
    public void SetFirstPlayTime(long time)
    {
        ObscuredPrefs.SetLong(m_FirstPlayTimeKey, time);
    }

    public long GetFirstPlayTime()
    {
        return ObscuredPrefs.GetLong(m_FirstPlayTimeKey, 0);
    }

    public int GetGachaTimes()
    {
        return ObscuredPrefs.GetInt(m_GachaTimesKey, 0);
    }

    public void SetGachaTimes(int times)
    {
        ObscuredPrefs.SetInt(m_GachaTimesKey, times);
    }

    /// <summary>
    /// Counter that GameDataManager can reset to 0 or increment.
    /// </summary>
    public int GetGachaUnlockFoodTimes()
    {
        return ObscuredPrefs.GetInt(m_GachaUnlockFoodTimesKey, 0);
    }

    public void SetGachaUnlockFoodTimes(int times)
    {
        ObscuredPrefs.SetInt(m_GachaUnlockFoodTimesKey, times);
    }

    /// <summary>
    /// The bundle id is appended to the prefix key, giving one flag per id.
    /// </summary>
    public bool IsUsedPromotion(string bundleId)
    {
        return ObscuredPrefs.GetBool(m_IsUsedPromotionKey + bundleId, false);
    }

    public void SetUsedPromotion(string bundleId)
    {
        ObscuredPrefs.SetBool(m_IsUsedPromotionKey + bundleId, true);
    }

    public void SetSelectedPotKey(string potKey)
    {
        ObscuredPrefs.SetString(m_SelectedPotKey, potKey);
    }

    public string GetSelectedPotKey()
    {
        // Falls back to "hotpot_pot_001" until a pot is saved.
        return ObscuredPrefs.GetString(m_SelectedPotKey, "hotpot_pot_001");
    }

    public List<string> GetVisitedPotList()
    {
        string list = ObscuredPrefs.GetString(m_VisitedPotKey, string.Empty);
        if (list.Length == 0)
        {
            return new List<string>();
        }

        string[] ids = list.Split('\t');
        return new List<string>(ids);
    }

    /// <summary>
    /// Same tab-joined format, and the same empty-list round trip, as SetMyFoodList.
    /// </summary>
    public void SetVisitedPotList(List<string> list)
    {
        string str = string.Empty;
        for (int i = 0; i < list.Count; i++)
        {
            str += (i == 0 ? string.Empty : "\t") + list[i];
        }
        ObscuredPrefs.SetString(m_VisitedPotKey, str);
    }

    /// <summary>
    /// Stored as an opaque string; its format belongs to Statistics.
    /// </summary>
    public void SetStaticstics(string data)
    {
        ObscuredPrefs.SetString(m_StaticsticsKey, data);
    }

    public string GetStaticstics()
    {
        return ObscuredPrefs.GetString(m_StaticsticsKey, string.Empty);
    }

    /// <summary>
    /// Flags keyed by achievement id. They are only ever set true; no method here clears them.
    /// </summary>
    public bool IsAchievementComplete(string achievementId)
    {
        return ObscuredPrefs.GetBool(m_AchievementCompleteKey + achievementId, false);
    }

    public void SetAchievementComplete(string achievementId)
    {
        ObscuredPrefs.SetBool(m_AchievementCompleteKey + achievementId, true);
    }

    public bool IsAchievementVisited(string achievementId)
    {
        return ObscuredPrefs.GetBool(m_AchievementVisitedKey + achievementId, false);
    }

    public void SetAchievementVisited(string achievementId)
    {
        ObscuredPrefs.SetBool(m_AchievementVisitedKey + achievementId, true);
    }

    public bool IsAchievementVisitedInGameOver()
    {
        return ObscuredPrefs.GetBool(m_AchievementVisitedInGameOberKey, false);
    }

    public void SetAchievementVisitedInGameOver()
    {
        ObscuredPrefs.SetBool(m_AchievementVisitedInGameOberKey, true);
    }

    /// <summary>
    /// Same tab-joined list format as the other lists.
    /// </summary>
    public void SetAchievementUnlockList(List<string> list)
    {
        string str = string.Empty;
        for (int i = 0; i < list.Count; i++)
        {
            str += (i == 0 ? string.Empty : "\t") + list[i];
        }
        ObscuredPrefs.SetString(m_AchievementUnlockListKey, str);
    }

    public List<string> GetAchievementUnlockList()
    {
        string list = ObscuredPrefs.GetString(m_AchievementUnlockListKey, string.Empty);
        if (list.Length == 0)
        {
            return new List<string>();
        }

        string[] ids = list.Split('\t');
        return new List<string>(ids);
    }

    public bool IsBuyUnlock100Food()
    {
        return ObscuredPrefs.GetBool(m_Unlock100FoodKey, false);
    }

    /// <summary>
    /// One-way purchase flag, like SetRemoveAd below. Only wiping all stored data clears either
    /// one.
    /// </summary>
    public void SetBuyUnlock100Food()
    {
        ObscuredPrefs.SetBool(m_Unlock100FoodKey, true);
    }

    public bool IsRemoveAd()
    {
        return ObscuredPrefs.GetBool(m_RemoveAdKey, false);
    }

    public void SetRemoveAd()
    {
        ObscuredPrefs.SetBool(m_RemoveAdKey, true);
    }
}
