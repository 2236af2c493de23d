using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One required-food slot of a pot list row.
/// </summary>
[Serializable]
public class PotFoodItem
{
    public Image foodImg;
    public GameObject lockBg;
    public GameObject unlockBg;
}
