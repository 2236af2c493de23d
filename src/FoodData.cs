using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The food catalogue (foods, loginFoods: serialized) and the player's food state (myFoods,
/// selectFoods, newFoods, loginLeftFoods), which GameDataManager.InitLocalData loads from
/// LocalDataManager during its Awake. Every change is written back through LocalDataManager at once.
/// The key lookup is built lazily, so nothing here depends on this object's own Awake.
/// </summary>
public class FoodData : MonoBehaviour
{
    public FoodInfo[] foods;

    public List<string> myFoods = new List<string>();
    public List<string> selectFoods = new List<string>();
    public List<string> newFoods = new List<string>();

    public List<string> loginFoods = new List<string>();
    public List<string> loginLeftFoods = new List<string>();

    private Dictionary<string, FoodInfo> m_FoodMap;
    private FoodInfo[] m_FoodMapSource;
    private int m_FoodMapCount;

    public Dictionary<string, FoodInfo> GetFoodMap()
    {
        // Rebuilt when the catalogue array was replaced or resized since the last build.
        if (m_FoodMap == null || m_FoodMapSource != foods || m_FoodMapCount != (foods == null ? 0 : foods.Length))
        {
            m_FoodMap = new Dictionary<string, FoodInfo>();
            if (foods != null)
            {
                foreach (FoodInfo food in foods)
                {
                    if (food != null && !string.IsNullOrEmpty(food.key))
                    {
                        m_FoodMap[food.key] = food;
                    }
                }
            }
            m_FoodMapSource = foods;
            m_FoodMapCount = foods == null ? 0 : foods.Length;
        }
        return m_FoodMap;
    }

    public FoodInfo GetFoodInfo(string key)
    {
        FoodInfo info;
        if (key != null && GetFoodMap().TryGetValue(key, out info))
        {
            return info;
        }
        return null;
    }

    /// <summary>
    /// 0 for an unknown key.
    /// </summary>
    public int GetFoodLevel(string key)
    {
        FoodInfo info = GetFoodInfo(key);
        return info != null ? info.level : 0;
    }

    /// <summary>
    /// The foods not yet owned, in catalogue order.
    /// </summary>
    public FoodInfo[] GetLockFoods()
    {
        List<FoodInfo> lockFoods = new List<FoodInfo>();
        if (foods != null)
        {
            foreach (FoodInfo food in foods)
            {
                if (food != null && !IsUnlock(food.key))
                {
                    lockFoods.Add(food);
                }
            }
        }
        return lockFoods.ToArray();
    }

    public bool IsUnlock(string key)
    {
        return myFoods != null && myFoods.Contains(key);
    }

    public bool IsSelect(string key)
    {
        return selectFoods != null && selectFoods.Contains(key);
    }

    public bool IsNew(string key)
    {
        return newFoods != null && newFoods.Contains(key);
    }

    /// <summary>
    /// A food unlocked for the first time is also marked new.
    /// </summary>
    public void UnlockFood(string key)
    {
        UnlockFoods(new string[] { key });
    }

    public void SelectFood(string key)
    {
        if (!selectFoods.Contains(key))
        {
            selectFoods.Add(key);
            LocalDataManager.Instance.SetSelectFoodList(selectFoods);
        }
    }

    public void UnSelectFood(string key)
    {
        if (selectFoods.Remove(key))
        {
            LocalDataManager.Instance.SetSelectFoodList(selectFoods);
        }
    }

    public void ClearAllNews()
    {
        newFoods.Clear();
        LocalDataManager.Instance.SetNewFoodList(newFoods);
    }

    /// <summary>
    /// True when every special food is owned.
    /// </summary>
    public bool IsSpecailFoodUnLock()
    {
        foreach (FoodInfo food in GetSpecialFoods())
        {
            if (!IsUnlock(food.key))
            {
                return false;
            }
        }
        return true;
    }

    public void UnLockSpecailFood()
    {
        List<string> keys = new List<string>();
        foreach (FoodInfo food in GetSpecialFoods())
        {
            keys.Add(food.key);
        }
        UnlockFoods(keys);
    }

    /// <summary>
    /// Unlocks one special food that is still locked, chosen at random; nothing when all are owned.
    /// </summary>
    public void RandomUnlockSpecialFood()
    {
        List<string> lockKeys = new List<string>();
        foreach (FoodInfo food in GetSpecialFoods())
        {
            if (!IsUnlock(food.key))
            {
                lockKeys.Add(food.key);
            }
        }
        if (lockKeys.Count > 0)
        {
            UnlockFood(lockKeys[UnityEngine.Random.Range(0, lockKeys.Count)]);
        }
    }

    /// <summary>
    /// The "unlock all foods" purchase.
    /// </summary>
    public void UnLock100Food()
    {
        List<string> keys = new List<string>();
        if (foods != null)
        {
            foreach (FoodInfo food in foods)
            {
                if (food != null)
                {
                    keys.Add(food.key);
                }
            }
        }
        UnlockFoods(keys);
        LocalDataManager.Instance.SetBuyUnlock100Food();
    }

    /// <summary>
    /// Drops restored login-reward keys that are not in the catalogue (owned ones stay).
    /// </summary>
    public void CheckLoginReward()
    {
        DetachLoginLeftFoods();
        int removed = loginLeftFoods.RemoveAll(key => GetFoodInfo(key) == null);
        if (removed > 0)
        {
            LocalDataManager.Instance.SetLoginRewardLeftList(loginLeftFoods);
        }
    }

    public bool HaveLoginReward()
    {
        return loginLeftFoods != null && loginLeftFoods.Count > 0;
    }

    public FoodInfo GetLoginRewardFood()
    {
        if (!HaveLoginReward())
        {
            return null;
        }
        return GetFoodInfo(loginLeftFoods[0]);
    }

    /// <summary>
    /// Offers the next login-reward food: the current one moves to the end of the list.
    /// </summary>
    public void ChangeLookLoginReward()
    {
        DetachLoginLeftFoods();
        if (loginLeftFoods.Count > 1)
        {
            string first = loginLeftFoods[0];
            loginLeftFoods.RemoveAt(0);
            loginLeftFoods.Add(first);
        }
        LocalDataManager.Instance.SetLoginRewardLeftList(loginLeftFoods);
    }

    /// <summary>
    /// Claims the login reward: unlocks the food, takes it off the list and records the claim time,
    /// which MainMenuUI reads to keep the segment from paying twice.
    /// </summary>
    public void TakeLoginReward(string key)
    {
        UnlockFood(key);
        DetachLoginLeftFoods();
        loginLeftFoods.Remove(key);
        LocalDataManager.Instance.SetLoginRewardLeftList(loginLeftFoods);
        HESingleton<GameDataManager>.Instance.SetLoginRewardTime(DateTime.Now.Ticks);
    }

    private List<FoodInfo> GetSpecialFoods()
    {
        List<FoodInfo> specialFoods = new List<FoodInfo>();
        if (foods != null)
        {
            foreach (FoodInfo food in foods)
            {
                if (food != null && food.special)
                {
                    specialFoods.Add(food);
                }
            }
        }
        return specialFoods;
    }

    /// <summary>
    /// Adds the keys not yet owned to myFoods and newFoods, then saves both lists once.
    /// </summary>
    private void UnlockFoods(IEnumerable<string> keys)
    {
        bool changed = false;
        foreach (string key in keys)
        {
            if (string.IsNullOrEmpty(key) || myFoods.Contains(key))
            {
                continue;
            }
            myFoods.Add(key);
            if (!newFoods.Contains(key))
            {
                newFoods.Add(key);
            }
            changed = true;
        }
        if (changed)
        {
            LocalDataManager.Instance.SetMyFoodList(myFoods);
            LocalDataManager.Instance.SetNewFoodList(newFoods);
        }
    }

    /// <summary>
    /// GameDataManager.InitLocalData hands loginFoods itself to loginLeftFoods on the first launch;
    /// the remaining list gets its own copy before it changes, so the catalogue list stays whole.
    /// </summary>
    private void DetachLoginLeftFoods()
    {
        if (loginLeftFoods == null)
        {
            loginLeftFoods = new List<string>();
        }
        else if (loginLeftFoods == loginFoods)
        {
            loginLeftFoods = new List<string>(loginFoods);
        }
    }
}
