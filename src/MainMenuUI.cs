/*
 * Drives the main menu: its buttons, a promotion badge fetched at startup, and a login reward
 * offered only in fixed hour windows of the day. SetLoginReward runs each time the menu is shown.
 * It finds the current window in m_ReardTimes, advances the offered food when a new window has
 * begun, and then either opens the reward or shows the next window's hours. A click on the reward
 * button takes the food and opens the NewFoodPopup through a coroutine. Closing that popup calls
 * SetLoginReward again, so the button reflects the taken reward. m_Clickabel blocks repeated
 * clicks while a screen change or reward is in progress.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;


public class MainMenuUI : HEBaseUI
{

    private Animator m_Animator;
    private AnimationEventSystem m_AnimationEventSystem;

    [SerializeField]
    private LoginRewardTime[] m_ReardTimes;
    [SerializeField]
    private Text m_TimeLabel;
    [SerializeField]
    private GameObject m_LoginRewardBtn;
    [SerializeField]
    private GameObject[] m_RewardTitles;
    [SerializeField]
    private Image m_FoodImg;
    [SerializeField]
    private GameObject m_RedPoint;

    /// <summary>
    /// Food last loaded by SetRewardFood. DoGetLoginReward, ShowNewFood and ShowTip read its key,
    /// so SetLoginReward must have run with a reward available before the bonus button is used.
    /// </summary>
    private FoodInfo m_currentFood;
    /// <summary>
    /// Segment index of the current hour, stored before SetLoginReward bumps its local index for an
    /// already taken reward. DoGetLoginReward treats index 1 as the share reward.
    /// </summary>
    private int m_segmentIndex;
    /// <summary>
    /// Whether the reward can be taken now. btnBonus takes it when this is true and shows the hours
    /// tip when it is false.
    /// </summary>
    private bool m_Open;

    /// <summary>
    /// Cleared when a click starts a screen change or a reward. It is set back in DidShowUI and at
    /// the end of ShowNewFood.
    /// </summary>
    private bool m_Clickabel = true;
    /// <summary>
    /// Set when the promotion config succeeded for a bundle not yet used. It switches btnHE from
    /// opening the store page to showing the promotion popup.
    /// </summary>
    private bool m_IsPromotion = false;

    void Start()
    {
        // The callback builds a sprite from the whole texture with a centred pivot and hands it,
        // with the link and bundle id, to the promotion popup, so the popup is ready before btnHE
        // is pressed. A bundle already recorded as used leaves the menu unchanged.
        HESingleton<HEADPromotion>.Instance.GetAppConfig(delegate (string result, string bundleId, string linkUrl, Texture2D texture)
        {
            if (result == "success")
            {
                if (HESingleton<GameDataManager>.Instance.IsUsedPromotion(bundleId))
                {
                    return;
                }

                m_IsPromotion = true;
                m_RedPoint.SetActive(true);
                PromotionUI promotionUI = (PromotionUI)HEUIManager<UIDirector>.Instance.GetUI(UIDirector.UIType.PromotoPopup);
                Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
                promotionUI.SetData(linkUrl, sprite, bundleId);
            }
        });
    }

    protected override void DidHideUI()
    {
        gameObject.SetActive(false);
    }

    protected override void DidShowUI()
    {
        gameObject.SetActive(true);
        HEUIManager<UIDirector>.Instance.topHead.ShowSoundButton();

        // Recomputed on every show, so the reward button follows the clock and any reward taken
        // since the last show.
        SetLoginReward();

        m_Clickabel = true;
    }

    protected override void InitUI()
    {
        InitBgSize();
    }

    public void ClosePromoto()
    {
        // Reverts what the promotion callback in Start set, so btnHE falls back to opening the
        // store page.
        m_IsPromotion = false;
        m_RedPoint.SetActive(false);
    }
    private void InitBgSize()
    {
    }

    /// <summary>
    /// Walks the segments in order and returns the index of the first one whose end hour is still
    /// ahead. open is true only when the hour has also reached that segment's from. With segments
    /// 8-10, 12-14 and 18-20: hour 9 gives 0 and open, hour 11 gives 1 and closed, and hour 21
    /// gives 3, equal to the length, and closed. The result depends on segments being listed in
    /// increasing hour order.
    /// </summary>
    private int GetNearSegmentIndex(System.DateTime dataTime, out bool open)
    {
        int hour = dataTime.Hour;
        int index = 0;
        open = false;
        foreach (LoginRewardTime segment in m_ReardTimes)
        {
            if(hour < segment.from)
            {
                break;
            }
            else if(hour < segment.end)
            {
                open = true;
                break;
            }
            index += 1;
        }

        return index;
    }

    /// <summary>
    /// Advances the offered food once per new segment. The stored look time is the moment the food
    /// was last advanced; a stored 0 is replaced by now without advancing.
    /// </summary>
    private void CheckRewardFood(int nowIndex)
    {
        long lookAt = HESingleton<GameDataManager>.Instance.GetLookLoginRewardTime();
        if (lookAt == 0)
        {
            HESingleton<GameDataManager>.Instance.SetLookLoginRewardTime(System.DateTime.Now.Ticks);
            return;
        }

        System.DateTime lookTime = new System.DateTime(lookAt);
        System.DateTime now = System.DateTime.Now;
        // A look on the same calendar day in the same segment is not a new segment, so the food
        // stays. A look in an earlier segment or on another day moves it on.
        if (lookTime.Year == now.Year && lookTime.Month == now.Month && lookTime.Day == now.Day)
        {
            int preIndex = GetNearSegmentIndex(lookTime, out _);
            if(preIndex >= nowIndex)
            {
                return;
            }
            
        }

        FoodData foodData = HESingleton<GameDataManager>.Instance.foodData;
        foodData.ChangeLookLoginReward();
        // Storing now after advancing makes a second show within the same segment return early
        // above.
        HESingleton<GameDataManager>.Instance.SetLookLoginRewardTime(now.Ticks);
    }

    /// <summary>
    /// True when the stored take time falls on today's date and in the same segment as nowIndex.
    /// For a take at 9:30 today with segments 8-10 and 12-14, nowIndex 0 returns true and nowIndex
    /// 1 returns false. A take on any other date returns false.
    /// </summary>
    private bool HaveGetReward(int nowIndex)
    {
        long time = HESingleton<GameDataManager>.Instance.GetLoginRewardTime();
        System.DateTime lookTime = new System.DateTime(time);
        System.DateTime now = System.DateTime.Now;
        if (lookTime.Year == now.Year && lookTime.Month == now.Month && lookTime.Day == now.Day)
        {
            int preIndex = GetNearSegmentIndex(lookTime, out _);
            if (preIndex == nowIndex)
            {
                return true;
            }
        }
        return false;
    }

    public void SetLoginReward()
    {
        // Without a reward available, the button is hidden and no segment state is updated.
        if(HESingleton<GameDataManager>.Instance.foodData.HaveLoginReward())
        {
            m_LoginRewardBtn.SetActive(true);

            
            bool open;
            // Here open comes from the hour alone; the checks below may close it.
            int index = GetNearSegmentIndex(System.DateTime.Now, out open);
            m_segmentIndex = index;
            CheckRewardFood(index);
            long lookTime = HESingleton<GameDataManager>.Instance.GetLookLoginRewardTime();
            if (lookTime == 0)
            {
                open = true;
            }
            
            // A reward already taken in this open segment closes it and points index at the next
            // segment, whose hours go on the label. m_segmentIndex keeps the value from before the
            // bump.
            if(open && HaveGetReward(index))
            {
                open = false;
                index += 1;
            }

            m_Open = open;

            // Past the last segment, the label shows the first segment's hours. With three
            // segments, for example, an index of 3 wraps to 0.
            if (index >= m_ReardTimes.Length)
            {
                index = 0;
            }

            if(open)
            {
                m_TimeLabel.gameObject.SetActive(false);
            }
            else
            {
                m_TimeLabel.gameObject.SetActive(true);
                m_TimeLabel.text = m_ReardTimes[index].from + ":00-" + m_ReardTimes[index].end + ":00";
            }


            //Enable Title
            for (int i = 0; i < m_RewardTitles.Length; ++i)
            {
                // Only the title matching index stays active. In en-US every title, active or not,
                // is scaled to 0.75.
                m_RewardTitles[i].SetActive((i == index));
                if (HESingleton<HELocalization>.Instance.GetCurrentLanguage() == "en-US")
                {
                    m_RewardTitles[i].transform.localScale = new Vector3(0.75f, 0.75f, 0.75f);
                }
            }


            // Loads the food after CheckRewardFood may have advanced it, so the image shows the
            // food for the current segment.
            SetRewardFood();
        }
        else
        {
            m_LoginRewardBtn.SetActive(false);
        }
    }

    /// <summary>
    /// 显示登录奖励领取
    /// </summary>
    private void SetRewardFood()
    {
        m_currentFood = HESingleton<GameDataManager>.Instance.foodData.GetLoginRewardFood();
        UnityEngine.Debug.Log("Login Reward:" + m_currentFood.name);

        m_FoodImg.sprite = m_currentFood.source;
        RectTransform rt = m_FoodImg.GetComponent<RectTransform>();
        // Sizes the image from the sprite bounds times 100: bounds of 1.5 by 2 units give a 150 by
        // 200 rect.
        rt.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, m_currentFood.source.bounds.size.x * 100f);
        rt.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, m_currentFood.source.bounds.size.y * 100f);
    }

    private void DisableChildImage(Transform parent)
    {
        // Tints only direct children that carry an Image to light grey; deeper descendants are
        // untouched.
        for (int i = 0; i < parent.childCount; ++i)
        {
            Image image = parent.GetChild(i).GetComponent<Image>();
            if (image != null)
            {
                image.color = new Color(0.78f, 0.78f, 0.78f);
            }
        }
    }

    private void EnableChildImage(Transform parent)
    {
        // Restores the tint of direct children's Images to white, undoing DisableChildImage.
        for (int i = 0; i < parent.childCount; ++i)
        {
            Image image = parent.GetChild(i).GetComponent<Image>();
            if (image != null)
            {
                image.color = Color.white;
            }
        }
    }

    /// <summary>
    /// Waits, then hands the current food to the NewFoodPopup marked as a login reward, so that
    /// popup's close calls SetLoginReward back on this menu. Clicks are re-enabled only once the
    /// popup has been requested.
    /// </summary>
    private IEnumerator ShowNewFood(bool isNew, float waitTime = 0)
    {
        yield return new WaitForSeconds(waitTime);
        NewFoodPopup popup = (NewFoodPopup)HEUIManager<UIDirector>.Instance.GetUI(UIDirector.UIType.NewFoodPopup);
        popup.newFoodKey = m_currentFood.key;
        popup.getFromType = NewFoodPopup.FromType.Login;
        popup.isNew = isNew;
        HEUIManager<UIDirector>.Instance.ShowPopup(UIDirector.UIType.NewFoodPopup);

        m_Clickabel = true;
    }
    private void DoGetLoginReward()
    {
        // Read before TakeLoginReward, so isNew reflects whether the food was unlocked before this
        // reward.
        bool isNew = !HESingleton<GameDataManager>.Instance.foodData.IsUnlock(m_currentFood.key);
        HESingleton<GameDataManager>.Instance.foodData.TakeLoginReward(m_currentFood.key);

        // Segment 1 shares first and delays the popup by three seconds; other segments open it at
        // once. Both paths log through DC101 with different tags.
        if (m_segmentIndex == 1)
        {
            DoShare();
            StartCoroutine(ShowNewFood(isNew, 3.0f));
            HEGspKit.DC101("share", "share_day", string.Empty);
        }
        else
        {
            StartCoroutine(ShowNewFood(isNew, 0));
            HEGspKit.DC101("login", "login_reward", string.Empty);
        }

    }

    private void DoShare()
    {
        string[] shareTexts = {
            "kShareLoginReward1",
            "kShareLoginReward2",
            "kShareLoginReward3",
            "kShareLoginReward4",
            "kShareLoginReward5",
            "kShareLoginReward6",
            "kShareLoginReward7"
        };
        int leftCount = HESingleton<GameDataManager>.Instance.foodData.loginLeftFoods.Count;
        // Picks a share text from the count of foods left. 0 left gives index 6, 3 left gives 3,
        // and 7 left gives 6 again, so any non-negative count maps into the seven entries.
        int index = 6 - (leftCount % 7);
        if (Utils.UseWechat())
        {
            HESingleton<ShareManager>.Instance.ShareLoginWechat(
                    HESingleton<HELocalization>.Instance.Translate(shareTexts[index]));
        }
        else
        {
            HEPlatform.Share(HESingleton<HELocalization>.Instance.Translate(shareTexts[index]),
                    HESingleton<ShareManager>.Instance.GetGlobalShareFullpath(),
                    "https://play.google.com/store/apps/details?id=com.example.foodgame");
        }
    }

    private void ShowTip()
    {
        // Runs only when m_Open is false. In that case SetLoginReward has just written the next
        // segment's hours into the label, so the tip shows those hours.
        LoginRewardPopup popup = (LoginRewardPopup)HEUIManager<UIDirector>.Instance.GetUI(UIDirector.UIType.LoginRewardPopup);
        popup.newFoodKey = m_currentFood.key;
        popup.SetTimelabel(m_TimeLabel.text);
        HEUIManager<UIDirector>.Instance.ShowPopup(UIDirector.UIType.LoginRewardPopup);
    }

    protected override void OnClickButtons(GameObject sender)
    {
        // The click sound plays even when clicks are blocked.
        HESingleton<AudioManager>.Instance.PlayBtnClickEffect();
        if (!m_Clickabel)
        {
            return;
        }

        switch (sender.name)
        {
            case "btnGoMenu":
                // Clicks stay blocked until DidShowUI runs again for this menu.
                m_Clickabel = false;
                HEUIManager<UIDirector>.Instance.ShowUI(UIDirector.UIType.SelectFoodUI);
                break;
            case "btnHE":
                if (m_IsPromotion)
                {
                    UnityEngine.Debug.Log("跳转Promotion");
                    HEUIManager<UIDirector>.Instance.ShowPopup(UIDirector.UIType.PromotoPopup);
                }

                else
                {
                     Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
                    HEGspKit.DC101("set", "hit_beltedor", string.Empty);
                }

                break;

            case "btnBonus":
                {
                    m_Clickabel = false;
                    // Taking the reward keeps clicks blocked until ShowNewFood finishes. The tip
                    // path unblocks at once, since the menu stays in place.
                    if(m_Open)
                    {
                        HESingleton<AudioManager>.Instance.PlayLoginRewardEffect();
                        DoGetLoginReward();
                    }
                    else
                    {
                        ShowTip();
                        m_Clickabel = true;
                    }
                }
                break;
            case "btnStart":
                m_Clickabel = false;
                HEUIManager<UIDirector>.Instance.ShowUI(UIDirector.UIType.InGameUI);
                HESingleton<GameManager>.Instance.GameStart();
                break;

            default:

                break;
        }
    }

    public override void OnClickEscapeButton()
    {
        // Escape quits only when no popup is open; with a popup open it does nothing here.
        if(HEUIManager<UIDirector>.Instance.popupCount == 0)
        {
            Application.Quit();
        }
    }

}
