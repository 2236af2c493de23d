using System;
using UnityEngine;

/// <summary>
/// The number sprite shown on a coin for a coin count.
/// </summary>
[Serializable]
public class CoinCountSprite
{
    public int count;
    public Sprite sprite;
}
