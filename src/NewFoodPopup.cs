/*
 * Presents a food the player just got, either from gacha or as a login reward. The caller sets
 * newFoodKey, getFromType and isNew before ShowPopup. DidShowUI then loads the food's info and
 * sets the name, image, level decorations and new badge; it shows the play, back and again buttons
 * only for gacha. Buttons record a next popup or UI and trigger the Out animation, and
 * OnCloseComplete opens them after hideComplete. Back, close and escape also refresh the screen
 * underneath: the game-over gacha button, or the main menu's login reward.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class NewFoodPopup : HEBaseUI
{

    public enum FromType
    {
        Gacha,
        Login
    }

    private Animator m_Animator;
    private AnimationEventSystem m_AnimationEventSystem;
    /// <summary>
    /// These two targets are opened by OnCloseComplete after the Out animation. A click that passes
    /// the m_Clickable check resets both to None.
    /// </summary>
    private UIDirector.UIType m_NextPopup;
    private UIDirector.UIType m_NextUI;

    private string m_NewFoodKey;
    private FromType m_GetFromType;
    private bool m_IsNew;


    [SerializeField]
    private GameObject[] m_NewSign;
    [SerializeField]
    private GameObject[] m_Level2Objs;
    [SerializeField]
    private GameObject[] m_Level3Objs;

    [SerializeField]
    private Text m_FoodName;
    [SerializeField]
    private Image m_FoodImg;
    [SerializeField]
    private GameObject m_BtnPlay;
    [SerializeField]
    private GameObject m_BtnBack;
    [SerializeField]
    private GameObject m_BntAgain;

    /// <summary>
    /// Overwritten from the food info in SetupContent, so a level set through the property before
    /// showing is not what gets displayed.
    /// </summary>
    private int m_Level = 1;
    private bool m_Clickable = true;

    protected override void DidHideUI()
    {
        gameObject.SetActive(false);
        if(m_GetFromType == FromType.Gacha)
        {
            // A gacha popup restores the background's z-order to 1 instead of hiding it. A login
            // popup hides the background that DidShowUI showed.
            HEUIManager<UIDirector>.Instance.ChangeBackgroundZOrder(1);
        }
        else
        {
            HEUIManager<UIDirector>.Instance.HideBackground();
        }
    }

    protected override void DidShowUI()
    {
        m_Clickable = true;
        gameObject.SetActive(true);
        m_Animator.SetTrigger("In");
        if (m_GetFromType == FromType.Login)
        {
            HEUIManager<UIDirector>.Instance.ShowBackground(false);
        }

        // Places the shared background one sibling below this popup, so it sits directly behind
        // it. At sibling index 5, for example, the background goes to 4.
        HEUIManager<UIDirector>.Instance.ChangeBackgroundZOrder(transform.GetSiblingIndex() - 1);

        SetupContent();
    }

    protected override void InitUI()
    {
        m_Animator = GetComponent<Animator>();
        m_AnimationEventSystem = GetComponent<AnimationEventSystem>();
        if (m_AnimationEventSystem != null)
        {
            m_AnimationEventSystem.OnAnimationEvent += OnCloseComplete;
        }
    }

    private void SetupContent()
    {
        Debug.Log("Get:" + m_NewFoodKey);
        FoodInfo info = HESingleton<GameDataManager>.Instance.foodData.GetFoodInfo(newFoodKey);
        int fontSize = m_FoodName.fontSize;
        if (HESingleton<FontManager>.Instance.HasCustomFont())
        {
            // A custom font is chosen to match the label's current font size.
            m_FoodName.font = HESingleton<FontManager>.Instance.ChooseFont(fontSize);
        }

        // Removes each hyphen followed by a line break from the translated name, so a name split
        // as Straw- and berry on two lines displays as Strawberry.
        m_FoodName.text = HESingleton<HELocalization>.Instance.Translate(info.key).Replace("-\n", string.Empty);
        m_FoodImg.sprite = info.source;
        RectTransform rt = m_FoodImg.GetComponent<RectTransform>();
        rt.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, info.source.bounds.size.x * 100f);
        rt.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, info.source.bounds.size.y * 100f);
        m_Level = info.level;
        Debug.Log(info.name + "," + m_IsNew);
        if (m_GetFromType == FromType.Gacha)
        {
            m_BtnPlay.SetActive(true);
            m_BtnBack.SetActive(true);
            m_BntAgain.SetActive(true);
        }
        else
        {
            m_BtnPlay.SetActive(false);
            m_BtnBack.SetActive(false);
            m_BntAgain.SetActive(false);
        }
        SetNewByLevel();
        SetLevelView();
        // Again is enabled only with at least 100 gold, the cost that btnAgain deducts. Login
        // popups hide the button anyway.
        m_BntAgain.GetComponent<Button>().interactable = (HESingleton<GameDataManager>.Instance.gold >= 100);
    }

    private void HideGameObjects(GameObject[] objs)
    {
        foreach(GameObject obj in objs)
        {
            obj.SetActive(false);
        }
    }

    private void ShowGameObjects(GameObject[] objs)
    {
        foreach (GameObject obj in objs)
        {
            obj.SetActive(true);
        }
    }

    /// <summary>
    /// Levels 1 to 3 select which decoration set is visible; any other level leaves both sets as
    /// they were.
    /// </summary>
    private void SetLevelView()
    {
        switch(m_Level)
        {
            case 1:
                HideGameObjects(m_Level2Objs);
                HideGameObjects(m_Level3Objs);
                break;
            case 2:
                ShowGameObjects(m_Level2Objs);
                HideGameObjects(m_Level3Objs);
                break;
            case 3:
                HideGameObjects(m_Level2Objs);
                ShowGameObjects(m_Level3Objs);
                break;
        }
    }

    /// <summary>
    /// Badge 0 marks a new level-1 food and badge 1 a new food of any other level, so m_NewSign
    /// needs at least two entries. A food that is not new hides all badges.
    /// </summary>
    private void SetNewByLevel()
    {
        if(m_IsNew)
        {
            if(m_Level == 1)
            {
                m_NewSign[0].SetActive(true);
                m_NewSign[1].SetActive(false);
            }
            else
            {
                m_NewSign[0].SetActive(false);
                m_NewSign[1].SetActive(true);
            }
        }
        else
        {
            HideGameObjects(m_NewSign);
        }
    }

    protected override void OnClickButtons(GameObject sender)
    {
        // A blocked click returns before the sound, so it plays nothing.
        if(!m_Clickable)
        {
            return;
        }
        HESingleton<AudioManager>.Instance.PlayBtnClickEffect();
        m_NextPopup = UIDirector.UIType.None;
        m_NextUI = UIDirector.UIType.None;
        switch (sender.name)
        {
            case "btnPlay":
                m_Animator.SetTrigger("Out");
                m_NextUI = UIDirector.UIType.InGameUI;
                // The restart is requested at once; the in-game screen opens only after the close
                // animation.
                HESingleton<GameManager>.Instance.GameRestart();
                break;
            case "btnBack":
            case "btnClose":
                m_Animator.SetTrigger("Out");
                // Refreshes the screen this popup returns to. For a login reward, this recomputes
                // the main menu's reward button now that the food has been taken.
                if(m_GetFromType == FromType.Gacha)
                {
                    (HEUIManager<UIDirector>.Instance.GetUI(UIDirector.UIType.GameOverUI) as GameOverUI).CheckGachaBtn();
                }
                else if(m_GetFromType == FromType.Login)
                {
                    (HEUIManager<UIDirector>.Instance.GetUI(UIDirector.UIType.MainMenuUI) as MainMenuUI).SetLoginReward();
                }
                break;
            case "btnAgain":
                // m_Clickable is set back only in DidShowUI. With under 100 gold nothing is
                // charged and no animation starts.
                m_Clickable = false;
                if (HESingleton<GameDataManager>.Instance.gold >= 100)
                {
                    HESingleton<GameDataManager>.Instance.AddGold(-100);
                    m_Animator.SetTrigger("Out");
                    m_NextPopup = UIDirector.UIType.GachaUI;
                }
                break;
            case "btnShare":
                // Sharing leaves the popup open.
                DoShare();
                break;
            case "btnGoMenu":
                m_Animator.SetTrigger("Out");
                m_NextUI = UIDirector.UIType.SelectFoodUI;
                break;

        }
    }

    /// <summary>
    /// Escape does not reset m_NextPopup or m_NextUI, so OnCloseComplete uses whatever the last
    /// button click left in them.
    /// </summary>
    public override void OnClickEscapeButton()
    {
        m_Animator.SetTrigger("Out");
        if(m_GetFromType == FromType.Gacha)
        {
            (HEUIManager<UIDirector>.Instance.GetUI(UIDirector.UIType.GameOverUI) as GameOverUI).CheckGachaBtn();
        }
        else if (m_GetFromType == FromType.Login)
        {
            (HEUIManager<UIDirector>.Instance.GetUI(UIDirector.UIType.MainMenuUI) as MainMenuUI).SetLoginReward();
        }
    }

    private void DoShare()
    {
        List<string>[] shareContents = new List<string>[3];
        shareContents[0] = new List<string>{
            "kShareGetFoodLevel1_1",
            "kShareGetFoodLevel1_2",
            "kShareGetFoodLevel1_3"
        };
        shareContents[1] = new List<string> {
            "kShareGetFoodLevel2_1"
        };
        shareContents[2] = new List<string> {
            "kShareGetFoodLevel3_1"
        };

        // Level 1 picks among three texts, and levels 2 and 3 have one each. Random.Range with int
        // bounds excludes the upper bound, so for level 1 the index is 0, 1 or 2. The food name is
        // formatted into {0} of the translated text.
        List<string> contents = shareContents[m_Level - 1];
        string shareContent = contents[Random.Range(0, contents.Count)];
        shareContent = string.Format(HESingleton<HELocalization>.Instance.Translate(shareContent), m_FoodName.text);
        if (Utils.UseWechat())
        {
            DoWeChatShareIconWithLinkChangedToPicShare(shareContent);
        }
        else
        {
            HEPlatform.Share(shareContent, HESingleton<ShareManager>.Instance.GetGlobalShareFullpath(), "https://play.google.com/store/apps/details?id=com.example.foodgame");
        }
        // Gacha shares are logged with the food's level: a level-2 food logs share_gacha_2.
        if (m_GetFromType == FromType.Gacha)
        {
            FoodInfo info = HESingleton<GameDataManager>.Instance.foodData.GetFoodInfo(m_NewFoodKey);
            HEGspKit.DC101("share", "share_gacha_" + info.level, string.Empty);
        }
        
    }

    private void OnCloseComplete(AnimationEventArgs args)
    {
        // Hides first, then opens the next popup and the next UI. When both are None the popup
        // just closes.
        if (args.message == AnimationEvent.hideComplete)
        {
            HEUIManager<UIDirector>.Instance.HidePopup(UIDirector.UIType.NewFoodPopup);
            if (m_NextPopup != UIDirector.UIType.None)
            {
                HEUIManager<UIDirector>.Instance.ShowPopup(m_NextPopup);
            }
            if (m_NextUI != UIDirector.UIType.None)
            {
                HEUIManager<UIDirector>.Instance.ShowUI(m_NextUI);
            }
        }
        else if (args.message == AnimationEvent.showComplete)
        {
            
        }
    }

    /// <summary>
    /// Must be set before the popup is shown; SetupContent and DoShare read it.
    /// </summary>
    public string newFoodKey
    {
        get
        {
            return m_NewFoodKey;
        }
        set
        {
            m_NewFoodKey = value;
        }
    }

    /// <summary>
    /// Decides the buttons, the background handling and which screen is refreshed on close, so it
    /// must be set before showing.
    /// </summary>
    public FromType getFromType
    {
        get
        {
            return m_GetFromType;
        }
        set
        {
            m_GetFromType = value;
        }
    }

    public bool isNew
    {
        get
        {
            return m_IsNew;
        }
        set
        {
            m_IsNew = value;
        }
    }

    public int level
    {
        get
        {
            return m_Level;
        }
        set
        {
            m_Level = value;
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
