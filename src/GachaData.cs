using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Draws the gacha food. A level is chosen by levelWeights (index 0 = level 1), then a food of that
/// level at random. A normal draw is over every food, so an owned one (a duplicate) can come out;
/// after guaranteeTimes duplicates in a row (GameDataManager's gacha unlock counter) the draw is
/// over the locked foods only. With nothing locked it returns an owned food.
/// </summary>
public class GachaData : MonoBehaviour
{
    public int[] levelWeights = { 60, 30, 10 };
    public int guaranteeTimes = 3;

    public string GetGachaFoodKey()
    {
        GameDataManager gameData = HESingleton<GameDataManager>.Instance;
        FoodData foodData = gameData.foodData;

        FoodInfo[] lockFoods = foodData.GetLockFoods();
        FoodInfo[] pool = foodData.foods;
        if (lockFoods.Length > 0 && gameData.GetGachaUnlockFoodTimes() >= guaranteeTimes)
        {
            pool = lockFoods;
        }

        FoodInfo food = DrawByLevel(pool);
        return food != null ? food.key : null;
    }

    private FoodInfo DrawByLevel(FoodInfo[] pool)
    {
        Dictionary<int, List<FoodInfo>> foodsByLevel = new Dictionary<int, List<FoodInfo>>();
        List<int> levels = new List<int>();
        if (pool != null)
        {
            foreach (FoodInfo food in pool)
            {
                if (food == null)
                {
                    continue;
                }
                if (!foodsByLevel.ContainsKey(food.level))
                {
                    foodsByLevel[food.level] = new List<FoodInfo>();
                    levels.Add(food.level);
                }
                foodsByLevel[food.level].Add(food);
            }
        }
        if (levels.Count == 0)
        {
            return null;
        }

        // Only levels present in the pool take part; when none of them has a weight, each level
        // is equally likely.
        int total = 0;
        foreach (int level in levels)
        {
            total += GetLevelWeight(level);
        }

        int chosenLevel = levels[Random.Range(0, levels.Count)];
        if (total > 0)
        {
            int roll = Random.Range(0, total);
            foreach (int level in levels)
            {
                roll -= GetLevelWeight(level);
                if (roll < 0)
                {
                    chosenLevel = level;
                    break;
                }
            }
        }

        List<FoodInfo> candidates = foodsByLevel[chosenLevel];
        return candidates[Random.Range(0, candidates.Count)];
    }

    private int GetLevelWeight(int level)
    {
        if (levelWeights == null || level < 1 || level > levelWeights.Length)
        {
            return 0;
        }
        return System.Math.Max(0, levelWeights[level - 1]);
    }
}
