/*
 * Fills one row of an achievement list from an achievement item. SetData shows either the
 * completed look (complete sign with its icon, an optional new badge, the translated title) or the
 * locked look (a progress icon filled by current progress, a percent text, a locked title). It
 * toggles the sign objects so exactly one of the complete and progress signs is visible.
 */
using UnityEngine;

public class AchievementListItem : MonoBehaviour
{
    [SerializeField]
    private GameObject m_NewSign;
    [SerializeField]
    private GameObject m_CompleteSign;
    [SerializeField]
    private GameObject m_ProgressSign;
    [SerializeField]
    private UnityEngine.UI.Image m_ProgressIcon;
    [SerializeField]
    private UnityEngine.UI.Image m_ProgressBg;
    [SerializeField]
    private UnityEngine.UI.Text m_AchievementDesc;
    [SerializeField]
    private UnityEngine.UI.Text m_AchievementConditionDesc;
    [SerializeField]
    private UnityEngine.UI.Text m_AchievementState;

    public void SetData(GameAchievement.AchievementItem achievementItem, bool complete, bool isNew)
    {
        // The font is swapped only when a custom font is present, and it is chosen by each text's
        // own font size, so the two texts may get different fonts.
        if (HESingleton<FontManager>.Instance.HasCustomFont())
        {
            m_AchievementDesc.font = HESingleton<FontManager>.Instance.ChooseFont(m_AchievementDesc.fontSize);
            m_AchievementConditionDesc.font = HESingleton<FontManager>.Instance.ChooseFont(m_AchievementConditionDesc.fontSize);
        }

        // Line breaks are stripped after translation, and a hyphen directly before a break goes
        // with it, so a word split as "con-" and "dition" joins back into "condition".
        m_AchievementConditionDesc.text = HESingleton<HELocalization>.Instance.Translate(achievementItem.conditionDesc).Replace("-\n",string.Empty).Replace("\n", string.Empty);
        if (complete)
        {
            m_ProgressSign.SetActive(false);
            m_CompleteSign.SetActive(true);
            // The new badge can appear only on completed rows; the locked branch always hides it.
            m_NewSign.SetActive(isNew);

            m_AchievementDesc.text = string.Format("[{0}]", HESingleton<HELocalization>.Instance.Translate(achievementItem.desc));
            m_AchievementState.gameObject.SetActive(false);

            m_CompleteSign.GetComponent<UnityEngine.UI.Image>().sprite = achievementItem.completeIcon;
            RectTransform rectTransform = m_CompleteSign.GetComponent<RectTransform>();
            // Sprite bounds are in world units, and multiplying by 100 gives the rect size, so a
            // sprite of 1.28 by 0.64 units becomes 128 by 64.
            rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, achievementItem.completeIcon.bounds.size.x * 100);
            rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, achievementItem.completeIcon.bounds.size.y * 100);
        }
        else
        {
            m_ProgressSign.SetActive(true);
            m_CompleteSign.SetActive(false);
            m_NewSign.SetActive(false);

            m_AchievementDesc.text = "[" + HESingleton<HELocalization>.Instance.Translate("kWaitForUnLock") + "]";

            // load game data
            int progress = HESingleton<GameAchievement>.Instance.GetGameDataOfAchievement(achievementItem);

            // Multiplying by 1.0f forces float division; integer division would give 0 for any
            // partial progress. For example, progress 2 with condition 3 gives 0.667.
            float fillAmount = progress * 1.0f / achievementItem.condition ;
            m_ProgressIcon.fillAmount = fillAmount;
            // The cast truncates rather than rounds, so 0.667 shows as 66%.
            m_AchievementState.text = ((int)(fillAmount * 100)) + "%";
            m_ProgressIcon.sprite = achievementItem.icon;
            RectTransform rectTransform = m_ProgressIcon.GetComponent<RectTransform>();
            rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, achievementItem.icon.bounds.size.x * 100);
            rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, achievementItem.icon.bounds.size.y * 100);
            m_ProgressBg.sprite = achievementItem.iconBg;
            rectTransform = m_ProgressBg.GetComponent<RectTransform>();
            rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, achievementItem.iconBg.bounds.size.x * 100);
            rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, achievementItem.iconBg.bounds.size.y * 100);
        }
    }
}
