/*
 * Serializable pot theme record with only public fields and no behavior of its own.
 */
using UnityEngine;
using System;

[Serializable]
public class PotTheme
{
    public string key;

    public string name;

	public Sprite source;

    public int star;

    public GameObject prefab;

    public FoodColorToPot foodColorToPot;

    public string[] foods;
}
