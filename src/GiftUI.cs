/*
 * Shows the gift popup that grants gold. DidShowUI picks the amount: 100 on the very first open,
 * otherwise 80 to 120. The close button or escape jumps the opening animation to 44% of its
 * length. An animation event with message 101 pays out, starts the particles and plays a sound;
 * any other event hides the popup. On hide, it restores the background order and makes GameOverUI
 * recheck its gacha and gift buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public class GiftUI : HEBaseUI
{
	[SerializeField]
	private GameObject m_ParticleEffect;

	[SerializeField]
	private Text m_GoldLabel;

	private Animator m_Animator;

	private AnimationEventSystem m_AnimationEventSystem;

	private int m_GoldNumber;

	private bool m_HaveOpend;

	private bool m_Clicked;

	private bool m_IsFirstTime;

	private bool m_GetedReward;

	protected override void DidHideUI()
	{
		gameObject.SetActive(false);
		HEUIManager<UIDirector>.Instance.ChangeBackgroundZOrder(1);
		(HEUIManager<UIDirector>.Instance.GetUI(UIDirector.UIType.GameOverUI) as GameOverUI).CheckGachaBtn();
		(HEUIManager<UIDirector>.Instance.GetUI(UIDirector.UIType.GameOverUI) as GameOverUI).CheckOpenGiftTime();
		HEPlatform.RegistNotificationSettings();
	}

	protected override void DidShowUI()
	{
		gameObject.SetActive(true);
		m_Animator.SetTrigger("In");
		HEUIManager<UIDirector>.Instance.ChangeBackgroundZOrder(transform.GetSiblingIndex() - 1);
		m_IsFirstTime = false;
		m_GetedReward = false;
		int openGiftTimes = HESingleton<GameDataManager>.Instance.GetOpenGiftTimes();
		if (openGiftTimes == 0)
		{
			m_GoldNumber = 100;
			m_IsFirstTime = true;
		}
		else
		{
			// The integer Random.Range excludes its maximum, so 121 yields a value from 80 to 120
			// inclusive.
			m_GoldNumber = Random.Range(80, 121);
		}
		m_GoldLabel.text = "+" + m_GoldNumber;
	}

	private void GetReward()
	{
		// Pays at most once per showing even if the payout event repeats; the flag is reset in
		// DidShowUI.
		if (!m_GetedReward)
		{
			m_GetedReward = true;
			HESingleton<GameDataManager>.Instance.AddGold(m_GoldNumber);
			HESingleton<GameDataManager>.Instance.AddOpenGiftTimes();
		}
	}

	protected override void InitUI()
	{
		m_Animator = GetComponent<Animator>();
		m_AnimationEventSystem = GetComponent<AnimationEventSystem>();
		if (m_AnimationEventSystem != null)
		{
			m_AnimationEventSystem.OnAnimationEvent += OnAniamtionComplete;
		}
	}

	protected override void OnClickButtons(GameObject sender)
	{
		if (m_Clicked)
		{
			return;
		}
		HESingleton<AudioManager>.Instance.PlayBtnClickEffect();
		switch (sender.name)
		{
		case "BntClose":
			// Ignored once the reward is paid, so the popup waits for its own closing event.
			if (m_GetedReward)
			{
				break;
			}
			m_Clicked = true;
			m_Animator.Play("PnlLuckyMoneyIn", 0, 0.44f);
			break;
		}
	}

	private void OnAniamtionComplete(AnimationEventArgs args)
	{
		if (args.message == 101)
		{
			GetReward();
			m_ParticleEffect.SetActive(true);
			m_HaveOpend = true;
			HESingleton<AudioManager>.Instance.PlayGiftEffect();
		}
		else
		{
			m_Clicked = false;
			HEUIManager<UIDirector>.Instance.HidePopup(UIDirector.UIType.GiftUI);
			m_ParticleEffect.SetActive(false);
		}
	}

	public override void OnClickEscapeButton()
	{
		m_Animator.Play("PnlLuckyMoneyIn", 0, 0.44f);
	}
}
