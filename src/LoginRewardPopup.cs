/*
 * Shows a food item as a reward. A caller sets newFoodKey before the popup is shown. DidShowUI
 * then looks the food up, localizes its name, sizes the image from the sprite and toggles the
 * level 2 or level 3 decorations. The close button plays "Out", and OnCloseComplete, subscribed
 * once at init, hides the popup on its animation event.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoginRewardPopup : HEBaseUI
{
	[SerializeField]
	private Text m_FoodName;

	[SerializeField]
	private Image m_FoodImg;

	[SerializeField]
	private GameObject[] m_Level2Objs;

	[SerializeField]
	private GameObject[] m_Level3Objs;

	[SerializeField]
	private Text m_TimeLabel;

	private Animator m_Animator;

	private AnimationEventSystem m_AnimationEventSystem;

	private string m_NewFoodKey;

	private bool m_IsNew;

	private int m_Level = 1;

	protected override void DidHideUI()
	{
		gameObject.SetActive(false);
		HEUIManager<UIDirector>.Instance.HideBackground();
	}

	protected override void DidShowUI()
	{
		gameObject.SetActive(true);
		m_Animator.SetTrigger("In");
		HEUIManager<UIDirector>.Instance.ShowBackground(false);
		// Places the dim background one sibling below this popup, so it covers everything behind
		// the popup.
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
		// Relies on newFoodKey having been set before the popup was shown.
		FoodInfo foodInfo = HESingleton<GameDataManager>.Instance.foodData.GetFoodInfo(m_NewFoodKey);
		int fontSize = m_FoodName.fontSize;
		if (HESingleton<FontManager>.Instance.HasCustomFont())
		{
			m_FoodName.font = HESingleton<FontManager>.Instance.ChooseFont(fontSize);
		}
		m_FoodName.text = HESingleton<HELocalization>.Instance.Translate(foodInfo.key, null, null);
		m_FoodImg.sprite = foodInfo.source;
		RectTransform rectTransform = m_FoodImg.GetComponent<RectTransform>();
		// Sprite bounds are in world units, and multiplying by 100 sets the UI size: a 1.28 by
		// 0.64 sprite becomes a 128 by 64 image.
		rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, foodInfo.source.bounds.size.x * 100f);
		rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, foodInfo.source.bounds.size.y * 100f);
		// The food's own level overrides any value set through the level property before showing.
		m_Level = foodInfo.level;
		Debug.Log(foodInfo.name + "," + m_IsNew);
		SetNewByLevel();
		SetLevelView();
	}

	private void HideGameObjects(GameObject[] objs)
	{
		foreach (GameObject obj in objs)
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

	private void SetLevelView()
	{
		// A level outside 1 to 3 changes nothing, so the decorations keep whatever state the last
		// showing left.
		switch (m_Level)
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

	private void SetNewByLevel()
	{
	}

	protected override void OnClickButtons(GameObject sender)
	{
		HESingleton<AudioManager>.Instance.PlayBtnClickEffect();
		switch (sender.name)
		{
		case "btnClose":
			m_Animator.SetTrigger("Out");
			break;
		}
	}

	private void OnCloseComplete(AnimationEventArgs args)
	{
		HEUIManager<UIDirector>.Instance.HidePopup(UIDirector.UIType.LoginRewardPopup);
	}

	public void SetTimelabel(string text)
	{
		m_TimeLabel.text = text;
	}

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
}
