/*
 * Swaps this object's Image, at startup, to the sprite configured for the current language, and
 * resizes the rect to the sprite bounds times 100.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class MultiLangImgae : MonoBehaviour
{

    [SerializeField]
    private LangData[] m_LangDataList;

    [Serializable]
    private struct LangData
    {
        public SystemLanguage lang;
        public Sprite img;
    }
    // Use this for initialization
    void Start()
    {
        Sprite currentImg = GetCurrentLangSprite();
        if (currentImg != null)
        {
            GetComponent<Image>().sprite = currentImg;
            RectTransform rt = GetComponent<RectTransform>();
            rt.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, currentImg.bounds.size.x * 100f);
            rt.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, currentImg.bounds.size.y * 100f);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    private Sprite GetCurrentLangSprite()
    {
        // Starts from the device language. The four localization codes below override it, and any
        // other code keeps the device language. The first list entry with that language wins. When
        // none matches, the result is null and the Image is left untouched.
        SystemLanguage current = Application.systemLanguage;
        string language = HESingleton<HELocalization>.Instance.GetCurrentLanguage();
        switch (language)
        {
            case "zh-CN":
                current = SystemLanguage.ChineseSimplified;
                break;
            case "zh-TW":
                current = SystemLanguage.ChineseTraditional;
                break;
            case "en-US":
                current = SystemLanguage.English;
                break;
            case "ja-JP":
                current = SystemLanguage.Japanese;
                break;
            default:
                break;
        }
        foreach (LangData data in m_LangDataList)
        {
            if (data.lang == current)
            {
                return data.img;
            }
        }

        return null;
    }

}
