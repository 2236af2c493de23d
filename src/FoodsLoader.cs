using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Fills FoodGenerator's spawn list with the prefabs of the selected foods at every game start. The
/// prefab of key "hotpot_food_XXX" is the one named "XXX".
/// </summary>
public class FoodsLoader : HESingleton<FoodsLoader>
{
    private const string FoodKeyPrefix = "hotpot_food_";

    public List<GameObject> foodPrefabs = new List<GameObject>();

    public void Load()
    {
        FoodGenerator generator = HESingleton<FoodGenerator>.Instance;
        generator.ClearGenerateFoods();

        int added = 0;
        foreach (string key in HESingleton<GameDataManager>.Instance.foodData.selectFoods)
        {
            GameObject prefab = GetPrefab(key);
            if (prefab != null)
            {
                generator.AddGeneratFood(prefab);
                added++;
            }
            else
            {
                Debug.LogError("No food prefab for " + key);
            }
        }

        // The generator cannot spawn from an empty list, so without any match every prefab is used.
        if (added == 0)
        {
            foreach (GameObject prefab in foodPrefabs)
            {
                if (prefab != null)
                {
                    generator.AddGeneratFood(prefab);
                }
            }
        }
    }

    private GameObject GetPrefab(string key)
    {
        if (string.IsNullOrEmpty(key))
        {
            return null;
        }
        string prefabName = key.StartsWith(FoodKeyPrefix) ? key.Substring(FoodKeyPrefix.Length) : key;
        foreach (GameObject prefab in foodPrefabs)
        {
            if (prefab != null && prefab.name == prefabName)
            {
                return prefab;
            }
        }
        return null;
    }
}
