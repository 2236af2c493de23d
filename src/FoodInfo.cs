using System;
using UnityEngine;

/// <summary>
/// One food definition. key is "hotpot_food_" + the name of the food's prefab and also the
/// localization key of its name; level is 1 to 3; special marks the foods sold by hotpot_iap006.
/// </summary>
[Serializable]
public class FoodInfo
{
    public string key;

    public string name;

    public Sprite source;

    public int level;

    public bool special;
}
