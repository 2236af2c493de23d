/*
 * Pairs one language name with its list of font sizes.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lets Unity serialize these fields and show them in the Inspector.
/// </summary>
[System.Serializable]
public class LanguageFonts
{
    public string Language;          // 语言名称
    public List<FontSize> Font_Sizes; // 字号列表
}
