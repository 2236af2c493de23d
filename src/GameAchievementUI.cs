/*
 * Shows the achievement list: completed achievements first, then unfinished ones by progress, with
 * a completed/total label and a share button. Each show clears first-complete markers, rebuilds
 * every item and resets the scroll position. Each hide destroys the items and clears the new flags
 * of achievements shown as new. CreateAchievementList allocates m_NewAchievementIds and
 * CreateAchievementItem fills it, so items are created only inside that build.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;


public class GameAchievementUI : HEBaseUI
{
    [SerializeField]
    GameObject m_AchievementItemPrefab;
    [SerializeField]
    ScrollRect m_AchievementList;
    [SerializeField]
    Text m_AchievementInfoLabel;

    /// <summary>
    /// Ids displayed as new during the current show; null before the first build and after each
    /// hide, so DidHideUI clears them only once.
    /// </summary>
    List<string> m_NewAchievementIds;

    /// <summary>
    /// Starts false, so a slow first frame does not start a fade-out.
    /// </summary>
    bool m_AchievementListBarVisible = false;
    Vector3 m_ContentBeginPosition;
    int m_CompleteAchievementCount;

	/// <summary>
	/// Shows the scrollbar instantly while vertical speed exceeds 5 in either direction and fades
	/// it out over 0.5 seconds once the speed drops; the flag limits each change to one call.
	/// </summary>
	void Update()
	{
		if(Mathf.Abs(m_AchievementList.velocity.y) > 5)
		{
			if(!m_AchievementListBarVisible)
			{
				m_AchievementList.verticalScrollbar.targetGraphic.CrossFadeAlpha(1f, 0f, true);
				m_AchievementList.verticalScrollbar.gameObject.SetActive(true);
                m_AchievementListBarVisible = true;
			}
		}
		else
		{
			if(m_AchievementListBarVisible)
			{
                m_AchievementList.verticalScrollbar.targetGraphic.CrossFadeAlpha(0f, 0.5f, true);
				m_AchievementListBarVisible = false;
			}
		}
	}

    protected override void DidHideUI()
    {
        gameObject.SetActive(false);
        ClearAchievementList();
        if (m_NewAchievementIds != null)
        {
            HESingleton<GameAchievement>.Instance.ClearVisitNew(m_NewAchievementIds);
            m_NewAchievementIds = null;
        }
    }
    
    /// <summary>
    /// ClearFirstCompleteAchievement runs before the list is built, and the content is then moved
    /// back to the start captured in InitUI.
    /// </summary>
    protected override void DidShowUI()
    {
       HESingleton<GameDataManager>.Instance.SetAchievementVisitedInGameOver();

        gameObject.SetActive(true);
        ClearFirstCompleteAchievement();
        CreateAchievementList();
        m_AchievementList.content.localPosition = m_ContentBeginPosition;

        HEGspKit.DC101("share", "display_achievement", string.Empty);
    }

    protected override void InitUI()
    {
        m_ContentBeginPosition = m_AchievementList.content.localPosition;
    }

    /// <summary>
    /// Only a completed achievement that IsVisitNew still flags is shown as new, and its id is
    /// collected for DidHideUI; m_NewAchievementIds must already be allocated.
    /// </summary>
    GameObject CreateAchievementItem(GameAchievement.AchievementItem achievement, bool complete)
    {
        var itemObj = Instantiate(m_AchievementItemPrefab);
        itemObj.SetActive(true);
        itemObj.transform.SetParent(m_AchievementList.content);
        itemObj.transform.localScale = Vector3.one;
        AchievementListItem listItem = itemObj.GetComponent<AchievementListItem>();
        if (complete && HESingleton<GameAchievement>.Instance.IsVisitNew(achievement.id))
        {
            m_NewAchievementIds.Add(achievement.id);
            listItem.SetData(achievement, complete, true);
        }
        else
        {
            listItem.SetData(achievement, complete, false);
        }
        return itemObj;
    }

    /// <summary>
    /// Orders unfinished achievements by percent, highest first, by inserting each before the first
    /// entry with a smaller percent, so equal percents keep input order. For example, progress 30
    /// of condition 120 gives 25, which lands ahead of 10 and behind an existing 25.
    /// </summary>
    List<GameAchievement.AchievementItem> SortProcess(List<GameAchievement.AchievementItem> process)
    {
        List<AchievementTemp> achvTempList = new List<AchievementTemp>();
        int count = process.Count;
        for (int i = 0; i < count; i++)
        {
            GameAchievement.AchievementItem item = process[i];
            AchievementTemp temp = new AchievementTemp();
            temp.percent = 100 * HESingleton<GameAchievement>.Instance.GetGameDataOfAchievement(item) / item.condition;
            temp.item = item;
            int j = 0;
            for(; j < achvTempList.Count; j++)
            {
                if(achvTempList[j].percent < temp.percent)
                {
                    achvTempList.Insert(j, temp);
                    break;
                }
            }
            if(j == achvTempList.Count)
                achvTempList.Add(temp);
        }
        List<GameAchievement.AchievementItem> achvTempItemList = new List<GameAchievement.AchievementItem>();
        foreach(AchievementTemp achv in achvTempList)
        {
            achvTempItemList.Add(achv.item);
        }
        return achvTempItemList;
    }

    void CreateAchievementList()
    {
        m_NewAchievementIds = new List<string>();

        List<GameAchievement.AchievementItem> completedList = new List<GameAchievement.AchievementItem>();
        List<GameAchievement.AchievementItem> processList = new List<GameAchievement.AchievementItem>();

        foreach (GameAchievement.AchievementItem achievement in HESingleton<GameAchievement>.Instance.achievements)
        {
            if (HESingleton<GameAchievement>.Instance.IsArchievementComplete(achievement))
            {
                completedList.Add(achievement);
            }
            else
            {
                processList.Add(achievement);
            }
        }
        // Completed achievements follow the order of GetUnlockAchievements, any not listed there
        // are appended in their original order, and the list is then reversed. For example,
        // unlocked ids a,b and completed b,c,a give a,b then c, shown as c,b,a.
        List<GameAchievement.AchievementItem> completedListWithOrder = new List<GameAchievement.AchievementItem>();
        List<string> unlockedIds = HESingleton<GameAchievement>.Instance.GetUnlockAchievements();
        foreach(string achvId in unlockedIds)
        {
            for(int i = 0; i < completedList.Count; i++) 
            {
                if (completedList[i].id == achvId)
                {
                    completedListWithOrder.Add(completedList[i]);
                    // Matched items are removed, so after this loop completedList holds only the
                    // ones that were not in the ordered list.
                    completedList.RemoveAt(i);
                    break;
                }
            }
        }
        for(int i = 0; i < completedList.Count; i++)
        {
            completedListWithOrder.Add(completedList[i]);
        }
        completedListWithOrder.Reverse();

        foreach (GameAchievement.AchievementItem achievement in completedListWithOrder)
        {
            CreateAchievementItem(achievement, true);
        }
        processList = SortProcess(processList);
        foreach (GameAchievement.AchievementItem achievement in processList)
        {
            CreateAchievementItem(achievement, false);
        }

        // Height assumes one column and counts every achievement; for example, 12 achievements
        // with cell height 150 and spacing 10 give 1920. The label reads completed/total, such as
        // 3/12, and the completed count is kept for DoShare.
        GridLayoutGroup achievementGrid = m_AchievementList.content.GetComponent<GridLayoutGroup>();
        float cellHeight = achievementGrid.cellSize.y + achievementGrid.spacing.y;
        float allHeight = HESingleton<GameAchievement>.Instance.achievements.Length * cellHeight;
        achievementGrid.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, allHeight);
        m_AchievementInfoLabel.text = completedListWithOrder.Count + "/" + HESingleton<GameAchievement>.Instance.achievements.Length;
        m_CompleteAchievementCount = completedListWithOrder.Count;
    }

    void ClearAchievementList()
    {
        for (int i = m_AchievementList.content.childCount - 1; i >= 0; i--)
        {
            GameObject.DestroyObject(m_AchievementList.content.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// Calls SetArchievementFirstComplete with the id of each achievement
    /// GetFirstCompleteArchievement returns; an empty list does nothing.
    /// </summary>
    void ClearFirstCompleteAchievement()
    {
        List<GameAchievement.AchievementItem> firstCompleteAchievements =  HESingleton<GameAchievement>.Instance.GetFirstCompleteArchievement();
        if (firstCompleteAchievements.Count > 0)
        {
            foreach (GameAchievement.AchievementItem firstCompleteAchievement in firstCompleteAchievements)
            {
                HESingleton<GameAchievement>.Instance.SetArchievementFirstComplete(firstCompleteAchievement.id);
            }
        }
    }

    protected override void OnClickButtons(GameObject sender)
    {
        HESingleton<AudioManager>.Instance.PlayBtnClickEffect();
        switch (sender.name)
        {
            case "btn_startMenu":
                HEUIManager<UIDirector>.Instance.ShowUI(UIDirector.UIType.InGameUI);
                HESingleton<GameManager>.Instance.GameStart();
                break;
            case "btn_back":
                // When the previous UI was InGameUI, back opens MainMenuUI instead of returning
                // there.
                if (HEUIManager<UIDirector>.Instance.lastUIType == UIDirector.UIType.InGameUI)
                {
                    HEUIManager<UIDirector>.Instance.ShowUI(UIDirector.UIType.MainMenuUI);
                }
                else
                {
                    HEUIManager<UIDirector>.Instance.Back();
                }
                break;
            case "btn_share":
                DoShare();
                break;
        }
    }

    /// <summary>
    /// Shares the completed count from the last build through WeChat or HEPlatform, as
    /// Utils.UseWechat decides, and calls HEGspKit.DC101 either way.
    /// </summary>
    private void DoShare()
    {
        string text = string.Format(HESingleton<HELocalization>.Instance.Translate("kAchievementShareLabel"), m_CompleteAchievementCount);
        if (Utils.UseWechat())
        {
            DoWeChatShareIconWithLinkChangedToPicShare(text);
        }
        else
        {
            HEPlatform.Share(text, HESingleton<ShareManager>.Instance.GetGlobalShareFullpath(), "https://play.google.com/store/apps/details?id=com.beltedor.Alien");
        }
        HEGspKit.DC101("share", "share_achievement", string.Empty);
    }

    /// <summary>
    /// Escape goes back only while no popup is open.
    /// </summary>
    public override void OnClickEscapeButton()
    {
        if (HEUIManager<UIDirector>.Instance.popupCount == 0)
            HEUIManager<UIDirector>.Instance.Back();
    }

    /// <summary>
    /// Shares only the text after the first full-width exclamation mark, so 'AB！CD' becomes 'CD'.
    /// </summary>
    private void DoWeChatShareIconWithLinkChangedToPicShare(string text)
    {
        int seg = text.Split('！')[0].Length + 1;
        string textShort = text.Substring(seg);
        HESingleton<ShareManager>.Instance.ShareNormalWechat(textShort);
    }
}
