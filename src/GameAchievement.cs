using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The achievement list (serialized) and its state, kept through LocalDataManager's achievement
/// keys: completion (sticky once the progress reaches the condition), the acknowledged ("unlock")
/// list in order, and the visited flags of the list's "new" badge. Progress is read on demand from
/// the statistics and the stored counters named by each item's type.
/// </summary>
public class GameAchievement : HESingleton<GameAchievement>
{
    [Serializable]
    public class AchievementItem
    {
        public string id;
        public string desc;
        public string conditionDesc;
        public int condition;
        public Sprite icon;
        public Sprite iconBg;
        public Sprite completeIcon;
        /// <summary>
        /// What is counted: PlayTimes, BestScore, Touch, Miss, Hit, Yum, FoodHit (param = food key),
        /// Ext (param = appear rule id), Gacha, UnlockPot, MyFoods, OpenGift.
        /// </summary>
        public string type;
        public string param;
    }

    public AchievementItem[] achievements = new AchievementItem[0];

    public int GetGameDataOfAchievement(AchievementItem item)
    {
        GameDataManager gameData = HESingleton<GameDataManager>.Instance;
        Statistics statistics = gameData != null ? gameData.statistics : null;
        switch (item.type)
        {
            case "PlayTimes":
                return gameData.GetPlayTimes();
            case "BestScore":
                return LocalDataManager.Instance.GetBestScore();
            case "Touch":
                return statistics != null ? statistics.playerTouch : 0;
            case "Miss":
                return statistics != null ? statistics.playerMiss : 0;
            case "Hit":
                return statistics != null ? statistics.playerHit : 0;
            case "Yum":
                return statistics != null ? statistics.playerYum : 0;
            case "FoodHit":
                return statistics != null ? statistics.GetFoodHit(item.param) : 0;
            case "Ext":
                return statistics != null ? statistics.GetExt(item.param) : 0;
            case "Gacha":
                return LocalDataManager.Instance.GetGachaTimes();
            case "UnlockPot":
                PotData potData = gameData.potData != null ? gameData.potData : HESingleton<PotData>.Instance;
                return potData != null ? potData.GetUnlockCout() : 0;
            case "MyFoods":
                return gameData.foodData != null && gameData.foodData.myFoods != null ? gameData.foodData.myFoods.Count : 0;
            case "OpenGift":
                return gameData.GetOpenGiftTimes();
            default:
                return 0;
        }
    }

    /// <summary>
    /// Once the progress has reached the condition the achievement stays complete, and that is
    /// stored the first time it is seen.
    /// </summary>
    public bool IsArchievementComplete(AchievementItem item)
    {
        if (LocalDataManager.Instance.IsAchievementComplete(item.id))
        {
            return true;
        }
        if (GetGameDataOfAchievement(item) >= item.condition)
        {
            LocalDataManager.Instance.SetAchievementComplete(item.id);
            return true;
        }
        return false;
    }

    /// <summary>
    /// The complete achievements not yet acknowledged, in list order.
    /// </summary>
    public List<AchievementItem> GetFirstCompleteArchievement()
    {
        List<AchievementItem> items = new List<AchievementItem>();
        List<string> unlockList = LocalDataManager.Instance.GetAchievementUnlockList();
        foreach (AchievementItem item in achievements)
        {
            if (!unlockList.Contains(item.id) && IsArchievementComplete(item))
            {
                items.Add(item);
            }
        }
        return items;
    }

    /// <summary>
    /// Acknowledges the achievement: it joins the end of the unlock list.
    /// </summary>
    public void SetArchievementFirstComplete(string id)
    {
        List<string> unlockList = LocalDataManager.Instance.GetAchievementUnlockList();
        if (!unlockList.Contains(id))
        {
            unlockList.Add(id);
            LocalDataManager.Instance.SetAchievementUnlockList(unlockList);
        }
    }

    public List<string> GetUnlockAchievements()
    {
        return LocalDataManager.Instance.GetAchievementUnlockList();
    }

    public bool IsVisitNew(string id)
    {
        return !LocalDataManager.Instance.IsAchievementVisited(id);
    }

    public void ClearVisitNew(List<string> ids)
    {
        foreach (string id in ids)
        {
            LocalDataManager.Instance.SetAchievementVisited(id);
        }
    }
}
