using System;
using UnityEngine;

/// <summary>
/// The water tints a pot gives to the foods in it.
/// </summary>
[Serializable]
public class FoodColorToPot
{
    public Color waterWaveColor = Color.white;
    public Color underWaterColor = Color.white;
}
