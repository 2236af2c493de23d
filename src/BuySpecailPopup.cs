/*
 * An animated popup that moves the shared background to one sibling index below itself while shown
 * and back to index 1 when hidden. The close and menu buttons and Escape start the "Out" animation
 * and record which screen comes next. The animation's hideComplete event then hides the popup and
 * opens that screen. Share builds localized text and sends it through WeChat or through the
 * platform share.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class BuySpecailPopup : HEBaseUI
{
    private Animator m_Animator;
    private AnimationEventSystem m_AnimationEventSystem;
    /// <summary>
    /// Screen to open once the close animation ends; None opens nothing. It is set when a click
    /// starts the animation and read in OnCloseComplete.
    /// </summary>
    private UIDirector.UIType m_NextUI;

    protected override void DidHideUI()
    {
        gameObject.SetActive(false);
        HEUIManager<UIDirector>.Instance.ChangeBackgroundZOrder(1);
        HEUIManager<UIDirector>.Instance.HideBackground();
    }

    protected override void DidShowUI()
    {
        gameObject.SetActive(true);
        m_Animator.SetTrigger("In");
        // Sibling index minus one puts the background just behind this popup, for example index 5
        // gives 4.
        HEUIManager<UIDirector>.Instance.ChangeBackgroundZOrder(transform.GetSiblingIndex() - 1);
        HEUIManager<UIDirector>.Instance.ShowBackground(false);
    }

    protected override void InitUI()
    {
        m_Animator = GetComponent<Animator>();
        m_AnimationEventSystem = GetComponent<AnimationEventSystem>();
        // Without this component the close path through OnCloseComplete never runs.
        if (m_AnimationEventSystem != null)
        {
            m_AnimationEventSystem.OnAnimationEvent += OnCloseComplete;
        }
    }

    protected override void OnClickButtons(GameObject sender)
    {
        HESingleton<AudioManager>.Instance.PlayBtnClickEffect();
        // Cleared first, so only btnGoMenu leaves a next screen; btnShare and btnClose leave None.
        m_NextUI = UIDirector.UIType.None;
        switch (sender.name)
        {
            case "btnClose":
                m_Animator.SetTrigger("Out");
                break;
            case "btnShare":
                DoShare();
                break;
            case "btnGoMenu":
                m_Animator.SetTrigger("Out");
                m_NextUI = UIDirector.UIType.SelectFoodUI;
                break;
        }
    }
    public override void OnClickEscapeButton()
    {
        // Escape closes like btnClose, so it opens no next screen.
        m_NextUI = UIDirector.UIType.None;
        m_Animator.SetTrigger("Out");
    }

   private void DoShare()
   {
       var shareTextKeys = new List<string>[]
       {
            new List<string>{ "kShareGetFoodLevel1_1", "kShareGetFoodLevel1_2", "kShareGetFoodLevel1_3" }, 
            new List<string>{ "kShareGetFoodLevel2_1" }, 
            new List<string>{ "kShareGetFoodLevel3_1" }, 
       };
       // Only the third key list is used. It holds one key, so Random.Range(0, 1) always picks
       // index 0.
       var shareKeys = shareTextKeys[2];
       string text = shareKeys[UnityEngine.Random.Range(0, shareKeys.Count)];
       // The translated popup title is passed as the single format argument to the translated
       // share text.
       text = string.Format(HESingleton<HELocalization>.Instance.Translate(text),
           HESingleton<HELocalization>.Instance.Translate("kSpecailBuyTitle"));
       if (Utils.UseWechat())
       {
           DoWeChatShareIconWithLinkChangedToPicShare(text);
       }
       else
       {
           // The platform share sends the image path from ShareManager along with a store link.
           HEPlatform.Share(text, HESingleton<ShareManager>.Instance.GetGlobalShareFullpath(),
               "https://play.google.com/store/apps/details?id=com.beltedor.Alien");
       }
   }

    private void OnCloseComplete(AnimationEventArgs args)
    {
        // Only the hideComplete message ends the close. Other events from the same animator are
        // ignored.
        if (args.message == AnimationEvent.hideComplete)
        {
            HEUIManager<UIDirector>.Instance.HidePopup(UIDirector.UIType.BuySpecailPopup);

            if (m_NextUI != UIDirector.UIType.None)
            {
                HEUIManager<UIDirector>.Instance.ShowUI(m_NextUI);
            }
        }
    } 

    private void DoWeChatShareIconWithLinkChangedToPicShare(string text)
    {
        // The text must contain '】'. Without it, Split returns one element and [1] throws; with
        // more than one, only the part between the first and the second is kept.
        string shareText = text.Split('】')[1];
        HESingleton<ShareManager>.Instance.ShareNormalWechat(shareText);
    }
}
