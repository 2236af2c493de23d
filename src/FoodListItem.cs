using UnityEngine;
using UnityEngine.UI;

public class FoodListItem : MonoBehaviour
{
    [SerializeField]
    private Text m_FoodName = null;
    [SerializeField]
    private Image m_Icon = null;
    [SerializeField]
    private GameObject m_NewSign = null;
    [SerializeField]
    private Toggle m_SelectSign = null;
    [SerializeField]
    private GameObject m_NormalBg = null;
    [SerializeField]
    private GameObject m_SelectBg = null;
    [SerializeField]
    private GameObject m_LockBg = null;
    [SerializeField]
    private GameObject[] m_Levels = null;

    private FoodInfo m_FoodInfo = null;
    private int m_FontSize = 0;

    /// <summary>
    /// Fills one food row. Locked rows hide the selection and new marks and grey out the icon and
    /// the level mark; unlocked rows show the selection and take the grey off.
    /// </summary>
    public void SetData(FoodInfo food, bool unlock, bool selected, bool newest)
    {
        m_FoodInfo = food;

        // The size is kept from before the first English shrink, so the font is chosen for the
        // unscaled size.
        if (m_FontSize == 0)
        {
            m_FontSize = m_FoodName.fontSize;
        }
        if (HESingleton<FontManager>.Instance.HasCustomFont())
        {
            m_FoodName.font = HESingleton<FontManager>.Instance.ChooseFont(m_FontSize);
        }

        m_FoodName.text = HESingleton<HELocalization>.Instance.Translate(food.key);
        if (HESingleton<HELocalization>.Instance.GetCurrentLanguage() == "en-US")
        {
            // The shrink is taken from the unscaled size, so filling the row again keeps it at 80%,
            // for example 30 then 24.
            m_FoodName.fontSize = (int)(0.8f * m_FontSize);
        }

        if (food.source != null)
        {
            m_Icon.sprite = food.source;
            RectTransform iconRect = m_Icon.GetComponent<RectTransform>();
            // Sprite bounds are in world units. Times 100 gives about 1 pixel per source pixel at
            // 100 pixels per unit, for example 1.28 gives 128.
            iconRect.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, food.source.bounds.size.x * 100);
            iconRect.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, food.source.bounds.size.y * 100);
        }
        if (unlock)
        {
            m_LockBg.SetActive(false);
            m_SelectSign.gameObject.SetActive(true);
            m_Icon.color = Color.white;
            SetSelected(selected);
            m_NewSign.SetActive(newest);

            SetLevels();
        }
        else
        {
            m_NormalBg.SetActive(false);
            m_SelectBg.SetActive(false);
            m_SelectSign.gameObject.SetActive(false);
            m_NewSign.SetActive(false);
            m_LockBg.SetActive(true); 
            // Unlocked rows set this colour back to white.
            m_Icon.color = new Color(0.53f, 0.53f, 0.53f, 1.0f);       

            SetLevels(true);
        }
    }

    public void SetSelected(bool selected)
    {
        if (selected)
        {
            m_SelectBg.SetActive(true);
            m_NormalBg.SetActive(false);
        }
        else
        {
            m_SelectBg.SetActive(false);
            m_NormalBg.SetActive(true);
        }
        m_SelectSign.isOn = selected;
    }

    private void SetLevels(bool isLock = false)
    {
        for (int i = 0; i < m_Levels.Length; ++i)
        {
            // Only the active mark is greyed, and it is white again when the row is set as unlocked.
            if ((i+1) == m_FoodInfo.level)
            {
                m_Levels[i].GetComponent<Image>().color = isLock ? new Color(0.53f, 0.53f, 0.53f, 1.0f) : Color.white;
            }
            // Only the mark whose 1-based position equals the level is shown. A level of 0 or
            // above the count shows none.
            m_Levels[i].SetActive((i+1) == m_FoodInfo.level);
        }
    }

    private void HideLevels()
    {
        foreach (GameObject sprite in m_Levels)
        {
            sprite.SetActive(false);
        }
    }

    public FoodInfo GetFoodInfo()
    {
        return m_FoodInfo;
    }
}
