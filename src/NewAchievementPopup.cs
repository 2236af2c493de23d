/*
 * Shows a newly completed achievement as a popup with its translated description and icon, and
 * lets the player share it. The achievement property must be set before the popup is shown, since
 * DidShowUI reads it. Buttons set m_NextUI and trigger the Out animation. When the animation
 * reports hideComplete, OnAnimationEvent hides the popup and opens the next screen. Hiding marks
 * the achievement through SetArchievementFirstComplete before the check for further queued
 * achievements.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewAchievementPopup : HEBaseUI
{

    private Animator m_Animator;
    private AnimationEventSystem m_AnimationEventSystem;
    private UIDirector.UIType m_NextPopup;
    private UIDirector.UIType m_NextUI;
    private GameAchievement.AchievementItem m_Achievement;

    [SerializeField]
    private Text m_Desc;
    [SerializeField]
    private Image m_Icon;

    protected override void DidHideUI()
    {
        HESingleton<GameAchievement>.Instance.SetArchievementFirstComplete(m_Achievement.id);
        gameObject.SetActive(false);
        HEUIManager<UIDirector>.Instance.HideBackground();
    }

    protected override void DidShowUI()
    {
        gameObject.SetActive(true);
        m_Animator.SetTrigger("In");
        HEUIManager<UIDirector>.Instance.ShowBackground(false);

        SetupContent();
    }

    protected override void InitUI()
    {
        m_Animator = GetComponent<Animator>();
        m_AnimationEventSystem = GetComponent<AnimationEventSystem>();
        if (m_AnimationEventSystem != null)
        {
            m_AnimationEventSystem.OnAnimationEvent += OnAnimationEvent;
        }
    }

    private void SetupContent()
    {
        // The translated description is wrapped in square brackets: a text Hello becomes [Hello].
        m_Desc.text = string.Format("[{0}]", HESingleton<HELocalization>.Instance.Translate(m_Achievement.desc));
        m_Icon.sprite = m_Achievement.completeIcon;
        RectTransform rt = m_Icon.GetComponent<RectTransform>();
        // Sizes the icon from its bounds times 100, so bounds of 1 by 1.2 units give a 100 by 120
        // rect.
        rt.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, m_Achievement.completeIcon.bounds.size.x * 100f);
        rt.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, m_Achievement.completeIcon.bounds.size.y * 100f);
    }

    protected override void OnClickButtons(GameObject sender)
    {
        HESingleton<AudioManager>.Instance.PlayBtnClickEffect();
        // btnShare and btnPlay leave this at None.
        m_NextUI = UIDirector.UIType.None;
        switch (sender.name)
        {
            case "btnPlay":

                break;
            case "btnBack":
            case "btnClose":
                m_Animator.SetTrigger("Out");
                m_NextUI = UIDirector.UIType.GameOverUI;
                break;
            case "btnShare":
                // Sharing does not trigger Out, so the popup stays open.
                DoShare();
                break;
            case "btnGoMenu":
                m_Animator.SetTrigger("Out");
                m_NextUI = UIDirector.UIType.GameAchievementUI;
                break;
        }

    }

    public override void OnClickEscapeButton()
    {
        // Escape closes the same way as btnBack and btnClose.
        m_Animator.SetTrigger("Out");
        m_NextUI = UIDirector.UIType.GameOverUI;
    }

    /// <summary>
    /// The WeChat path shares the translated description alone. Other platforms format the
    /// description into the kNewAchievementShareContent text and share it with the global share
    /// image and a store link.
    /// </summary>
    private void DoShare()
    {
        string shareContent = string.Empty;
        if (Utils.UseWechat())
        {
            shareContent = HESingleton<HELocalization>.Instance.Translate(m_Achievement.desc);
            HESingleton<ShareManager>.Instance.ShareAchievementWechat(shareContent);
        }
        else
        {
            shareContent = HESingleton<HELocalization>.Instance.Translate(
                                                "kNewAchievementShareContent",
                                                m_Achievement.desc);
            HEPlatform.Share(shareContent, HESingleton<ShareManager>.Instance.GetGlobalShareFullpath(), "https://play.google.com/store/apps/details?id=com.example.foodgame");
        }
    }

    private void OnAnimationEvent(AnimationEventArgs args)
    {
        if (args.message == AnimationEvent.hideComplete)
        {
            HEUIManager<UIDirector>.Instance.HidePopup(UIDirector.UIType.NewAchievementPopup);
            // With None the popup just closes and nothing else opens.
            if (m_NextUI != UIDirector.UIType.None)
            {
                // If another achievement is still queued, the next popup is shown before the
                // game-over screen. The count is read after DidHideUI has marked the current one.
                if (m_NextUI == UIDirector.UIType.GameOverUI
                    && HESingleton<GameAchievement>.Instance.GetFirstCompleteArchievement().Count > 0)
                {
                    HEUIManager<UIDirector>.Instance.ShowNewAchievement();
                }
                else
                {
                    HEUIManager<UIDirector>.Instance.ShowUI(m_NextUI);
                }
            }
        }
        else if (args.message == AnimationEvent.showComplete)
        {

        }
    }

    /// <summary>
    /// Must be assigned before showing, because SetupContent, DoShare and DidHideUI all read it.
    /// </summary>
    public GameAchievement.AchievementItem achievement
    {
        get
        {
            return m_Achievement;
        }
        set
        {
            m_Achievement = value;
        }
    }

    /// <summary>
    /// Keeps only the text after the first '】', up to any next one; for 【A】B it shares B.
    /// </summary>
    private void DoWeChatShareIconWithLinkChangedToPicShare(string text)
    {
        string[] seperatedContent = text.Split('】');
        string shareContent = seperatedContent[1];
        HESingleton<ShareManager>.Instance.ShareNormalWechat(shareContent);
    }
}
