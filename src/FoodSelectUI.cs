/*
 * Runs a two-tab selection screen: one tab lists foods and the other lists pot themes, and
 * toggling an item writes the choice into the shared GameDataManager data. DidShowUI always opens
 * on the food tab and builds that list. The pot list is built by ChangeToPotList the first time
 * its content is empty, and DidHideUI destroys both lists so the next show rebuilds them.
 * UpdateState sets the tab visuals, new badges, scroll positions and scrollbar alpha, while Update
 * fades the active scrollbar by scroll speed. Buttons are dispatched by GameObject name, and a
 * successful special-food purchase rebuilds the food list.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;

public class FoodSelectUI : HEBaseUI {

    public enum State {
        FoodList,
        PotList,
    }

    [SerializeField]
    private GameObject m_FoodItemPrefab;
    [SerializeField]
    private GridLayoutGroup m_FoodListContent;
    [SerializeField]
    private ScrollRect m_FoodList;
    [SerializeField]
    private Text m_CountTip;
    [SerializeField]
    private GameObject m_TipContainer;

    [SerializeField]
    private ScrollRect m_PotList;
    [SerializeField]
    private GameObject m_PotItemPrefab;

    [SerializeField]
    private TabButton m_FoodTabBtn;
    [SerializeField]
    private TabButton m_PotTabBtn;
    [SerializeField]
    private GameObject m_FoodNewSign;
    [SerializeField]
    private GameObject m_PotNewSign;
    [SerializeField]
    private GameObject m_FoodSpecail;

    /// <summary>
    /// DidShowUI resets this to FoodList on every show, so the pot tab is reached only through
    /// ChangeToPotList.
    /// </summary>
    private State m_State;

    /// <summary>
    /// Scroll start positions captured in InitUI. ResizeListContent and CreatePotList later
    /// overwrite their y with minus half the content height, and UpdateState snaps the lists back
    /// to them on every tab switch.
    /// </summary>
    private Vector3 m_ContentBeginPosition;
    private Vector3 m_PotContentBeginPosition;

    /// <summary>
    /// Toggle from the last OnPotValueChange event. CreatePotItem first sets it to the selected
    /// pot's toggle, so that toggle's first on event does not store the key again.
    /// </summary>
    private Toggle m_LastPotToggle;
    private int m_UnlockPotCount;


    /// <summary>
    /// Track whether each scrollbar is shown, so Update starts a fade only when the state changes
    /// rather than on every frame.
    /// </summary>
    private bool m_FoodListBarVisible = true;
    private bool m_PotListBarVisible = true;

    private FoodData m_FoodData;
    /// <summary>
    /// Extra content height reserved for the special-food purchase panel while that food is locked,
    /// plus padding below it; ResizeListContent is the only user.
    /// </summary>
    private float m_SpecialHeight = 390;
    private float m_SpecailPadding = 20;

    /// <summary>
    /// While the active list moves vertically faster than 5 in either direction, its scrollbar
    /// appears at once; once it slows, the scrollbar fades out over 0.5 seconds.
    /// </summary>
    void Update()
    {
        if (m_State == State.FoodList)
        {

            if (Mathf.Abs(m_FoodList.velocity.y) > 5)
            {
                if (!m_FoodListBarVisible)
                {
                    m_FoodList.verticalScrollbar.targetGraphic.CrossFadeAlpha(1f, 0f, true);
                    m_FoodList.verticalScrollbar.gameObject.SetActive(true);
                    m_FoodListBarVisible = true;
                }
            }
            else
            {
                if (m_FoodListBarVisible)
                {
                    m_FoodList.verticalScrollbar.targetGraphic.CrossFadeAlpha(0f, 0.5f, true);
                    m_FoodListBarVisible = false;
                }
            }
        }
        else if (m_State == State.PotList)
        {
            if (Mathf.Abs(m_PotList.velocity.y) > 5)
            {
                if (!m_PotListBarVisible)
                {
                    m_PotList.verticalScrollbar.targetGraphic.CrossFadeAlpha(1f, 0f, true);
                    m_PotList.verticalScrollbar.gameObject.SetActive(true);
                    m_PotListBarVisible = true;
                }
            }
            else
            {
                if (m_PotListBarVisible)
                {
                    m_PotList.verticalScrollbar.targetGraphic.CrossFadeAlpha(0f, 0.5f, true);
                    m_PotListBarVisible = false;
                }
            }
        }
    }

    /// <summary>
    /// Deactivates the screen and destroys both lists, then clears all new-food flags, so items
    /// flagged new on this visit are not flagged at the next build.
    /// </summary>
    protected override void DidHideUI()
    {
        gameObject.SetActive(false);
        ClearFoodList();
        ClearPotList();
        HESingleton<GameDataManager>.Instance.foodData.ClearAllNews();
        HEUIManager<UIDirector>.Instance.HideBackground();
    }
    
    protected override void DidShowUI()
    {
        gameObject.SetActive(true);
        // Runs before UpdateState, whose CheckPotNew reads HaveNewPot to decide the pot-tab badge.
        HESingleton<GameDataManager>.Instance.potData.CheckNewPot();
        // Because the state is forced to FoodList here, only the first branch below runs; the pot
        // list waits for ChangeToPotList.
        m_State = State.FoodList;
        if(m_State == State.FoodList){
            // The items are built and the content is sized before UpdateState, so the scroll
            // position it restores uses the height ResizeListContent just computed.
            CreateFoodList();
            ResizeListContent();
        }
        else if(m_State == State.PotList){
            CreatePotList();
        }
        UpdateState();
        HEUIManager<UIDirector>.Instance.ShowBackground(true);
    }

    /// <summary>
    /// Only the x and z of these captured positions last, since the y values are replaced whenever
    /// a list is sized.
    /// </summary>
    protected override void InitUI()
    {
        m_FoodData = HESingleton<GameDataManager>.Instance.foodData;
        m_ContentBeginPosition = m_FoodList.content.localPosition;
        m_PotContentBeginPosition = m_PotList.content.localPosition;
    }

    /// <summary>
    /// A repeated press does nothing. The list is rebuilt only when its content has no children;
    /// otherwise the existing items and their toggle listeners are kept.
    /// </summary>
    public void ChangeToFoodList()
    {
        if(m_State == State.FoodList)
            return;
        m_State = State.FoodList;
        m_FoodListBarVisible = false;
        m_FoodList.verticalScrollbar.targetGraphic.CrossFadeAlpha(0f, 0f, true);
        UpdateState();
        if (m_FoodList.content.childCount == 0)
        {
            ResizeListContent();
            CreateFoodList();
        }
    }

    /// <summary>
    /// Builds the pot list when its content is empty. Opening the tab clears the new-pot markers
    /// after UpdateState has already hidden the pot badge through CheckFoodNew.
    /// </summary>
    public void ChangeToPotList()
    {
        if (m_State == State.PotList)
            return;
        m_State = State.PotList;
        m_PotList.verticalScrollbar.targetGraphic.CrossFadeAlpha(0f, 0f, true);
        m_PotListBarVisible = false;
        UpdateState();
        if (m_PotList.content.childCount == 0)
        {
            CreatePotList();
        }
        if (HESingleton<GameDataManager>.Instance.potData.HaveNewPot())
        {
            HESingleton<GameDataManager>.Instance.potData.ClearNewPots();
        }
    }

    /// <summary>
    /// Applies m_State to the whole screen: tab buttons, the active list, the special-food panel
    /// (shown only on the food tab while that food is locked), the tip container, the badge on the
    /// other tab and the scroll position. The scrollbar is hidden at once and its flag set false,
    /// so Update shows it again on the next fast scroll.
    /// </summary>
    public void UpdateState()
    {
        if (m_State == State.FoodList)
        {
            m_FoodTabBtn.SetOn(true);
            m_PotTabBtn.SetOn(false);
            m_FoodList.gameObject.SetActive(true);
            if (m_FoodData.IsSpecailFoodUnLock())
            {
                m_FoodSpecail.SetActive(false);
            }
            else
            {
                m_FoodSpecail.SetActive(true);
            }
            m_PotList.gameObject.SetActive(false);
            m_FoodList.content.localPosition = m_ContentBeginPosition;
            CheckPotNew();
            m_TipContainer.SetActive(true);
            m_FoodListBarVisible = false;
            m_FoodList.verticalScrollbar.targetGraphic.CrossFadeAlpha(0f, 0f, true);
        }
        else if (m_State == State.PotList)
        {
            m_FoodTabBtn.SetOn(false);
            m_PotTabBtn.SetOn(true);
            m_FoodList.gameObject.SetActive(false);
            m_FoodSpecail.SetActive(false);
            m_PotList.gameObject.SetActive(true);
            m_PotList.content.localPosition = m_PotContentBeginPosition;
            CheckFoodNew();
            m_TipContainer.SetActive(false);
            m_PotList.verticalScrollbar.targetGraphic.CrossFadeAlpha(0f, 0f, true);
            m_PotListBarVisible = false;
        }
    }

    /// <summary>
    /// Both badge checks mark the tab that is not active: on the pot tab only the food badge can
    /// show, and on the food tab only the pot badge.
    /// </summary>
    void CheckFoodNew()
    {
        m_FoodNewSign.SetActive(HESingleton<GameDataManager>.Instance.foodData.newFoods.Count > 0);
        m_PotNewSign.SetActive(false);
    }

    void CheckPotNew()
    {
        m_PotNewSign.SetActive(HESingleton<GameDataManager>.Instance.potData.HaveNewPot());
        m_FoodNewSign.SetActive(false);
    }

    /// <summary>
    /// Columns are the number of whole cell-plus-spacing widths that fit in the list width minus
    /// the left and right padding, and rows round up. Example: cell 200x250, spacing 20x30, list
    /// 700 wide with padding 10 and 10: 680/220 floors to 3 columns, 10 foods need ceil(10/3)=4
    /// rows, and 4 x 280 gives 1120.
    /// </summary>
    private float GetFloodListContentHeight()
    {
        float cellWidth = m_FoodListContent.cellSize.x + m_FoodListContent.spacing.x;
        float cellHeight = m_FoodListContent.cellSize.y + m_FoodListContent.spacing.y;
        float listWidth = m_FoodList.GetComponent<RectTransform>().rect.size.x -
            m_FoodListContent.padding.left - m_FoodListContent.padding.right;
        int col = (int)Mathf.Floor(listWidth / cellWidth);
        int totalFood = HESingleton<GameDataManager>.Instance.foodData.foods.Length;
        int outRow = (int)Mathf.Ceil((float)totalFood / col);
        float height = outRow * cellHeight;
        Debug.LogFormat("col:{0},row:{1},height:{2},cellHeight:{3}", col, outRow, height, cellHeight);
        return height;
    }

    /// <summary>
    /// Sizes the grid, then sizes the scroll content and places the grid inside it. While the
    /// special food is locked, the content also holds the purchase panel: a 1120 grid puts the
    /// content at y -(1120+390)/2 = -755, makes it 1530 high and places the grid at y -195+20 =
    /// -175. Once unlocked, both are 1120 high and the grid sits at zero.
    /// </summary>
    private void ResizeListContent()
    {
        float height = GetFloodListContentHeight();
        m_FoodListContent.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, height);
        if (!m_FoodData.IsSpecailFoodUnLock())
        {
            height = height + m_SpecialHeight;

            // sp list size 
            Vector3 newPos = m_FoodList.content.transform.localPosition;
            newPos.y = -height * 0.5f;
            m_FoodList.content.transform.localPosition = newPos;
            height = height + m_SpecailPadding;
            m_FoodList.content.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, height);

            m_FoodListContent.transform.localPosition = new Vector3(0f, -m_SpecialHeight * 0.5f + m_SpecailPadding, 0f);
        }
        else
        {
            // sp list size 
            m_FoodList.content.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, height);
            m_FoodListContent.transform.localPosition = Vector3.zero;
        }
        // In the example the final height of 1530 or 1120 sets the begin y to -765 or -560, which
        // UpdateState restores.
        m_ContentBeginPosition.y = -height * 0.5f;

    }

    /// <summary>
    /// Instantiates one food cell under the grid at unit scale. Locked foods are always shown
    /// unselected and not new; only unlocked foods query FoodData for their selection and new flag.
    /// </summary>
    GameObject CreateFoodItem(FoodInfo food, bool unlock)
    {
        var dishObj = Instantiate(m_FoodItemPrefab);
        dishObj.SetActive(true);
        dishObj.transform.SetParent(m_FoodListContent.transform);
        dishObj.transform.localScale = Vector3.one;
        FoodListItem listItem = dishObj.GetComponent<FoodListItem>();
        FoodData data = HESingleton<GameDataManager>.Instance.foodData;
        if (unlock) {
            listItem.SetData(food, unlock, data.IsSelect(food.key), data.IsNew(food.key));
        } else {
            listItem.SetData(food, unlock, false, false);
        }
        return dishObj;
    }

    /// <summary>
    /// Keeps the list in descending level order by inserting before the first entry with a strictly
    /// lower level, or at the end. For levels 5,3,3, a level 4 gives 5,4,3,3, while another 3 goes
    /// at the end, so equal levels keep their arrival order.
    /// </summary>
    void InsertToSortedList(List<FoodInfo> list, FoodInfo foodInfo)
    {
        for(int i = 0; i < list.Count; i++)
        {
            if (foodInfo.level > list[i].level)
            {
                list.Insert(i, foodInfo);
                return;
            }
        }
        list.Add(foodInfo);
    }

    /// <summary>
    /// Insertion sort built on InsertToSortedList; it returns a new array ordered from the highest
    /// level to the lowest.
    /// </summary>
    FoodInfo[] SortFoodByLeve(FoodInfo[] foods)
    {
        List<FoodInfo> sortedFood = new List<FoodInfo>();
        foreach(FoodInfo food in foods)
        {
            InsertToSortedList(sortedFood, food);
        }
        return sortedFood.ToArray();
    }

    /// <summary>
    /// Adds owned foods first, walking myFoods from its last entry to its first, then adds locked
    /// foods by descending level. Every key in myFoods must exist in the food map, because the
    /// dictionary indexer throws on a missing key. Toggle listeners are attached once all items
    /// exist, and the tip reads owned/total, such as 7/20.
    /// </summary>
    void CreateFoodList()
    {
        FoodData data = HESingleton<GameDataManager>.Instance.foodData;
        Dictionary<string,FoodInfo> foodMap = data.GetFoodMap();
        var myFoods = HESingleton<GameDataManager>.Instance.foodData.myFoods;
        Debug.Log("MyFoods:" + myFoods.Count + "," + foodMap.Count);
        for(int i = myFoods.Count -1; i >= 0; i--)
        {
            Debug.Log(myFoods[i]);
            CreateFoodItem(foodMap[myFoods[i]], true);
        }
        FoodInfo[] foods = data.foods;
        FoodInfo[] lockFoods = SortFoodByLeve(data.GetLockFoods());
        Debug.Log(lockFoods.Length + "," + data.GetLockFoods().Length);
        for(int i=0; i< lockFoods.Length; i++)
        {
            CreateFoodItem(lockFoods[i], false);
        }
        RegisterToggleEvents(m_FoodListContent.GetComponentsInChildren<Toggle>());
        m_CountTip.text = myFoods.Count + "/" + foods.Length;
    }

    /// <summary>
    /// Destroys every food cell from last to first; DestroyObject defers removal to the end of the
    /// frame, so childCount does not drop during this loop or for code later in the same frame.
    /// </summary>
    void ClearFoodList()
    {
        for (int i = m_FoodListContent.transform.childCount - 1; i >= 0; i--)
        {
            GameObject.DestroyObject(m_FoodListContent.transform.GetChild(i).gameObject);
        }
    }
    
    /// <summary>
    /// Creates one item per pot, hooks their toggles, then sizes the content as a single column.
    /// For example, 6 pots with cell height 180 and spacing 20 give 1200, so the list is placed at
    /// y -600 at once.
    /// </summary>
    void CreatePotList()
    {
        PotData data = HESingleton<GameDataManager>.Instance.potData;
        PotTheme[] pots = data.pots;
        m_UnlockPotCount = 0;
        foreach(PotTheme pot in pots)
        {
            CreatePotItem(pot);
        }
        RegisterPotToggleEvents(m_PotList.content.GetComponentsInChildren<Toggle>());
        GridLayoutGroup potListGrid = m_PotList.content.GetComponent<GridLayoutGroup>();
        float cellHeight = potListGrid.spacing.y + potListGrid.cellSize.y;
        float curHeight = cellHeight * pots.Length;
        m_PotList.content.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, curHeight);

        m_PotContentBeginPosition.y = -curHeight * 0.5f;
        m_PotList.content.localPosition = m_PotContentBeginPosition;
    }

    /// <summary>
    /// A non-empty pot list means the tab was opened during this show, so the new-pot markers are
    /// cleared before its items are destroyed.
    /// </summary>
    void ClearPotList()
    {
        if (m_PotList.content.childCount > 0)
        {
            HESingleton<GameDataManager>.Instance.potData.ClearNewPots();
        }
        for (int i = m_PotList.content.childCount - 1; i >= 0; i--)
        {
            GameObject.DestroyObject(m_PotList.content.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// The prefab needs a child named Select holding a Toggle. An item is marked selected when its
    /// key matches the stored selected pot, and that toggle is then remembered. m_UnlockPotCount
    /// counts unlocked pots since CreatePotList reset it.
    /// </summary>
    GameObject CreatePotItem(PotTheme pot)
    {
        var potObj = Instantiate(m_PotItemPrefab);
        potObj.SetActive(true);
        potObj.transform.SetParent(m_PotList.content);
        potObj.transform.localScale = Vector3.one;

        //potObj which prefab PotListItem's Select toggle group is null, assign it now
        FindUtil.FindGameObject("Select", potObj.transform).GetComponentInChildren<Toggle>().group = m_PotList.content.GetComponent<ToggleGroup>();
        PotListItem listItem = potObj.GetComponent<PotListItem>();
        bool unlock = HESingleton<GameDataManager>.Instance.potData.IsUnlock(pot);

        if (HESingleton<GameDataManager>.Instance.GetSelectedPotKey() == pot.key)
        {
            listItem.SetData(pot, true, unlock);
            m_LastPotToggle = listItem.selectToggle;
        }
        else
        {
            listItem.SetData(pot, false, unlock);
        }
        if (unlock)
        {
            m_UnlockPotCount++;
        }
        return potObj;
    }

    /// <summary>
    /// obj is declared inside the loop, so each closure keeps its own toggle's GameObject. Lists
    /// are destroyed and rebuilt rather than reused, so each item instance receives its listener
    /// once.
    /// </summary>
    protected void RegisterToggleEvents(Toggle[] toggles)
    {
        foreach (var toggle in toggles)
        {
            GameObject obj = toggle.gameObject;
            toggle.onValueChanged.AddListener((value) =>
            {
                OnValueChange(obj, value);
            });
        }
    }

    /// <summary>
    /// Selecting always adds the food, but deselecting is allowed only while more than one food is
    /// selected, so at least one stays chosen. For the last one, setting isOn back to true raises
    /// onValueChanged again, re-entering here with value true; the early return skips SetSelected
    /// for the refused off event.
    /// </summary>
    protected void OnValueChange(GameObject sender, bool value)
    {
        HESingleton<AudioManager>.Instance.PlaySelectFoodEffect();
        FoodListItem listItem = sender.GetComponentInParent<FoodListItem>();
        if(listItem != null)
        {
            if (value)
            {
                HESingleton<GameDataManager>.Instance.foodData.SelectFood(listItem.GetFoodInfo().key);
            }
            else if (HESingleton<GameDataManager>.Instance.foodData.selectFoods.Count > 1)
            {
                HESingleton<GameDataManager>.Instance.foodData.UnSelectFood(listItem.GetFoodInfo().key);
            }
            else
            {
                sender.GetComponent<Toggle>().isOn = true;
                return;
            }
            listItem.SetSelected(value);
        }
    }

    /// <summary>
    /// Same closure pattern as RegisterToggleEvents, routing pot toggles to OnPotValueChange.
    /// </summary>
    protected void RegisterPotToggleEvents(Toggle[] toggles)
    {
        foreach (var toggle in toggles)
        {
            GameObject obj = toggle.gameObject;
            toggle.onValueChanged.AddListener((value) =>
            {
                OnPotValueChange(obj, value);
            });
        }
    }

    /// <summary>
    /// On an on event the key is stored only when the sender differs from m_LastPotToggle, so a
    /// repeated on event from the selected pot stores nothing. Every event, on or off, then records
    /// its sender as the last toggle.
    /// </summary>
    protected void OnPotValueChange(GameObject sender, bool value)
    {
        HESingleton<AudioManager>.Instance.PlaySelectFoodEffect();
        PotListItem listItem = sender.GetComponentInParent<PotListItem>();
        if( listItem != null)
        {
            Toggle toggle = sender.GetComponent<Toggle>();
            if (value)
            {
                if(m_LastPotToggle != toggle)
                {
                    Debug.Log("select:" + listItem.pot.key);
                    HESingleton<GameDataManager>.Instance.SetSelectedPotKey(listItem.pot.key);
                }
            }
            m_LastPotToggle = toggle;
        }
    }

    /// <summary>
    /// Buttons are matched by GameObject name, so a renamed button no longer reaches its case;
    /// unmatched names only play the click sound.
    /// </summary>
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
                HEUIManager<UIDirector>.Instance.Back();
                break;
            case "btn_share":
                DoShare();
                break;
            case "TabFoodBtn":
                ChangeToFoodList();
                break;
            case "TabPotBtn":
                ChangeToPotList();
                break;
            case "BuySpecailBtn":
                DoBuySpecail();
                break;
        }
    }

    /// <summary>
    /// Formats the localized template with the number of owned foods. The text is shared through
    /// WeChat when Utils.UseWechat is true, otherwise through HEPlatform with the global share
    /// image and a store link, and HEGspKit.DC101 is called in both cases.
    /// </summary>
    private void DoShare()
    {
        string text = string.Format(HESingleton<HELocalization>.Instance.Translate("kShareFoodSelect"), HESingleton<GameDataManager>.Instance.foodData.myFoods.Count);
        Debug.Log("Share:" + text);

        if (Utils.UseWechat())
        {
            DoWeChatShareIconWithLinkChangedToPicShare(text);
        }
        else
        {
            HEPlatform.Share(text, HESingleton<ShareManager>.Instance.GetGlobalShareFullpath(), "https://play.google.com/store/apps/details?id=com.beltedor.Alien");
        }
        HEGspKit.DC101("share", "share_menu", string.Empty);
    }

    /// <summary>
    /// The result arrives later in PaymentComplete; nothing on screen changes before then.
    /// </summary>
    private void DoBuySpecail()
    {
        HEGspKit.RequestPayment("hotpot_iap006", PaymentComplete);
    }

    /// <summary>
    /// Acts only on a successful result for this product identifier; failures and other identifiers
    /// are ignored. After the unlock the list is cleared, rebuilt and resized without the purchase
    /// panel space, and then the confirmation popup is shown.
    /// </summary>
    private void PaymentComplete(bool result, string identifier)
    {
        if (result)
        {
            switch (identifier)
            {
                case "hotpot_iap006":
                    HESingleton<GameDataManager>.Instance.foodData.UnLockSpecailFood();
                    m_FoodSpecail.SetActive(false);
                    ClearFoodList();
                    CreateFoodList();
                    ResizeListContent();
                    HEUIManager<UIDirector>.Instance.ShowPopup(UIDirector.UIType.BuySpecailPopup);
                    break;
                default:
                    break;
            } 
        }
        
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
    /// Drops everything up to and including the first full-width exclamation mark and shares the
    /// rest as plain text; for example, 'AB！CD' gives seg 3 and shares 'CD'.
    /// </summary>
    private void DoWeChatShareIconWithLinkChangedToPicShare(string text)
    {
        int seg = text.Split('！')[0].Length + 1;
        string textShort = text.Substring(seg);
        HESingleton<ShareManager>.Instance.ShareNormalWechat(textShort);
    }
}
