/*
 * Picks a font for the current localization language, choosing the entry whose size is nearest a
 * requested size. Start resolves the language's LanguageFonts once, so ChooseFont is only usable
 * when HasCustomFont returns true.
 */
using UnityEngine;
using System.Collections.Generic;



public class FontManager : HESingleton<FontManager> {


    public List<LanguageFonts> languageFontsList;
    private LanguageFonts m_CurrentLanguageFonts;

    private string m_Language;

    void Start()
    {
        m_Language = HELocalization.Instance.GetCurrentLanguage();
        m_CurrentLanguageFonts = ChooseCurrentLanguageFonts();
    }

    public bool HasCustomFont()
    {
        return m_CurrentLanguageFonts != null; 
    }

    /// <summary>
    /// Takes the first entry as a baseline and replaces it only on a strictly smaller gap. For
    /// sizes 20 and 30 and a request of 25, both gaps are 5 and the 20-size font wins. Font_Sizes
    /// needs at least one entry.
    /// </summary>
    public Font ChooseFont(int fontSize)
    {
        //初始化

        int minDif = Mathf.Abs(fontSize - m_CurrentLanguageFonts.Font_Sizes[0].size);

        Font retFont = m_CurrentLanguageFonts.Font_Sizes[0].font;

        foreach (var font in m_CurrentLanguageFonts.Font_Sizes)
        {
            int tempFontSize = font.size;

            if (Mathf.Abs(fontSize - tempFontSize) < minDif)
            {
                minDif = Mathf.Abs(fontSize - tempFontSize);
                retFont = font.font;

            }
        }

        return retFont;

    }

    /// <summary>
    /// Returns the first entry whose Language equals the current language, or null when none
    /// matches.
    /// </summary>
    private LanguageFonts ChooseCurrentLanguageFonts()
    {
        foreach (var languageFonts in languageFontsList)
        {
            if (languageFonts.Language.Equals(m_Language))
            {
                return languageFonts;
            }
        }

        return null;
    }
}


[System.Serializable]
public class FontSize
{

    public int size;
    
    public Font font;
}
