/*
 * Drives the end-of-round screen. When it is shown, it fills in the score, the best score and a
 * death tip from GameDataManager. It then picks either the gacha button or the menu button, starts
 * or skips a per-second gift countdown, and may show an interstitial ad. Update polls AdManager
 * every frame to keep the rewarded-video button in step with ad readiness. A button that leaves
 * the screen records a target screen, locks input and fires the "Out" trigger; OnCloseComplete
 * opens that target when the animation event arrives.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class GameOverUI : HEBaseUI
{
	[SerializeField]
	private Text m_ScoreLabel;

	[SerializeField]
	private Text m_HigestScoreLabel;

	[SerializeField]
	private GameObject m_NewHigest;

    [SerializeField]
    private GameObject m_BtnAchievement;

    [SerializeField]
    private GameObject m_BtnAchievementEffect;

	[SerializeField]
	private GameObject m_BtnShare;

	[SerializeField]
	private GameObject m_BtnWechat;

	[SerializeField]
	private GameObject m_BtnRanking;

	[SerializeField]
	private GameObject m_GachaBtn;

	[SerializeField]
	private GameObject m_GotoMenuBtn;

	[SerializeField]
	private GameObject m_GiftBtn;

	[SerializeField]
	private Text m_OpenGiftCutdownLabel;

	[SerializeField]
	private GameObject m_OpenGiftSign;

	[SerializeField]
	private Text m_DieTip;

	[SerializeField]
	private Button m_WatchAdBtn;

	[SerializeField]
	private GameObject m_CoinEffect;

	[SerializeField]
	private GameObject m_ShareEffect;

	private Animator m_Animator;

	private AnimationEventSystem m_AnimationEventSystem;

	private bool m_Clickable = true;

	private UIDirector.UIType m_GotoUIType;

	private bool m_NeedHideBackground;

	private int m_OpenGiftLeftTime;

	private void Update()
	{
		// The button is switched only when readiness changes, so EnableWatchAd and its analytics
		// event run once per change instead of every frame.
		if (!m_WatchAdBtn.interactable)
		{
			if (AdManager.Instance.IsVideoReady())
			{
				EnableWatchAd();
			}
		}
		else if (!AdManager.Instance.IsVideoReady())
		{
			DisableWatchAd();
		}
	}

	protected override void DidHideUI()
	{
		// Stops the gift countdown while the screen is hidden; DidShowUI restarts it through
		// SetContent and CheckOpenGiftTime.
		CancelInvoke("OpenGiftCutdown");
		gameObject.SetActive(false);
		HEUIManager<UIDirector>.Instance.HideBackground();
		m_CoinEffect.SetActive(false);
	}

	protected override void DidShowUI()
	{
		gameObject.SetActive(true);
		m_Animator.SetTrigger("In");
		m_Clickable = true;
		HEUIManager<UIDirector>.Instance.ShowBackground(true);
		HEUIManager<UIDirector>.Instance.topHead.ShowSoundButton();
		// Clears any exit target left from the previous visit, so the screen starts with no
		// navigation pending.
		m_GotoUIType = UIDirector.UIType.None;
		SetContent();
		ChooseDieTipFont();
		HEGspKit.DC101("set", "display_facebook", string.Empty);
		HEGspKit.DC101("set", "display_sina", string.Empty);
	}

	private void SetContent()
	{
		int score = HESingleton<GameDataManager>.Instance.Score;
		m_ScoreLabel.text = score.ToString();
		m_HigestScoreLabel.text = HESingleton<GameDataManager>.Instance.BestScore.ToString();
		m_NewHigest.SetActive(HESingleton<GameDataManager>.Instance.haveBestScore);
		CheckGachaBtn();
		CheckOpenGiftTime();
		// The tip is picked by score through dieDialogData and then localized; btnShare and
		// DoWechatShare reuse this text as their message.
		m_DieTip.text = HESingleton<HELocalization>.Instance.Translate(HESingleton<GameDataManager>.Instance.dieDialogData.GetDieTip(score), null, null);
		if (HESingleton<GameDataManager>.Instance.haveBestScore)
		{
			m_Animator.SetTrigger("Highest");
		}
		// Players who removed ads never see it; otherwise adsData decides from the score.
		if (IsCanShowInterstitial(score))
		{
			AdManager.Instance.ShowInterstitial();
		}
        // The share highlight appears only for Simplified Chinese players who score above 20: a
        // score of 21 shows it and 20 hides it. DoWechatShare hides it again after a share.
        if (Utils.IsChineseSimplified() && score > 20)
		{
			m_ShareEffect.SetActive(true);
		}
		else
		{
			m_ShareEffect.SetActive(false);
		}
        m_BtnAchievementEffect.SetActive(!HESingleton<GameDataManager>.Instance.IsAchievementVisitedInGameOver());

		HEGameKit.ReportScore(score, "YOUR_LEADERBOARD_ID");
	}

	public void CheckGachaBtn()
	{
		// Gacha costs 100 gold (see btnGoGacha), so it is offered only when the player can pay and
		// some food is still locked; 99 gold, or no locked food, shows the menu button instead. It
		// is rechecked after the ad reward and when GiftUI closes, because both change gold.
		if (HESingleton<GameDataManager>.Instance.gold >= 100 && HESingleton<GameDataManager>.Instance.foodData.GetLockFoods().Length > 0)
		{
			m_GachaBtn.SetActive(true);
			m_GotoMenuBtn.SetActive(false);
		}
		else
		{
			m_GachaBtn.SetActive(false);
			m_GotoMenuBtn.SetActive(true);
		}
	}

	private void EnableOpenGift()
	{
		m_OpenGiftCutdownLabel.gameObject.SetActive(false);
		m_OpenGiftSign.SetActive(true);
		m_GiftBtn.GetComponent<Button>().interactable = true;
		foreach (Text text in m_GiftBtn.GetComponentsInChildren<Text>())
		{
			text.color = Color.white;
		}
	}

	private void DisableOpenGift()
	{
		m_OpenGiftCutdownLabel.gameObject.SetActive(true);
		m_OpenGiftSign.SetActive(false);
		m_GiftBtn.GetComponent<Button>().interactable = false;
		foreach (Text text in m_GiftBtn.GetComponentsInChildren<Text>())
		{
			text.color = new Color(0.78f, 0.78f, 0.78f, 1f);
		}
		// The label is set at once, so the first second shows the full time, while the repeating
		// invoke first fires after 1 s. Cancelling first stops a repeat call, such as from GiftUI
		// closing, from stacking two countdowns that would tick twice a second.
		m_OpenGiftCutdownLabel.text = HEUtils.GetSecondFormatString(m_OpenGiftLeftTime);
		CancelInvoke("OpenGiftCutdown");
		InvokeRepeating("OpenGiftCutdown", 1f, 1f);
	}

	public void CheckOpenGiftTime()
	{
		// Seconds until the next gift can be opened; zero or less means it can be opened now.
		m_OpenGiftLeftTime = HESingleton<GameDataManager>.Instance.giftData.GetNextOpenLeftTime();
		if (m_OpenGiftLeftTime > 0)
		{
			DisableOpenGift();
		}
		else
		{
			EnableOpenGift();
		}
	}

	private void EnableWatchAd()
	{
		m_WatchAdBtn.interactable = true;
		foreach (Text text in m_WatchAdBtn.GetComponentsInChildren<Text>())
		{
			text.color = Color.white;
		}
		// Also reveals the button, which DisableWatchAd leaves visible but greyed out.
		m_WatchAdBtn.gameObject.SetActive(true);
		HEGspKit.DC101("ads", "display_video_ads", string.Empty);
	}

	private void DisableWatchAd()
	{
		m_WatchAdBtn.interactable = false;
		foreach (Text text in m_WatchAdBtn.GetComponentsInChildren<Text>())
		{
			text.color = new Color(0.6f, 0.6f, 0.6f, 1f);
		}
	}

	private void ShowCoinEffect()
	{
		m_CoinEffect.SetActive(true);
		m_CoinEffect.GetComponent<Animator>().SetTrigger("In");
		// Subscribes on each play; OnCoinEffectComplete removes the handler on its first event, so
		// handlers don't pile up across plays.
		m_CoinEffect.GetComponent<AnimationEventSystem>().OnAnimationEvent += OnCoinEffectComplete;
	}

	private void OnCoinEffectComplete(AnimationEventArgs e)
	{
		m_CoinEffect.GetComponent<AnimationEventSystem>().OnAnimationEvent -= OnCoinEffectComplete;
		m_CoinEffect.SetActive(false);
	}

	protected override void InitUI()
	{
		m_Animator = GetComponent<Animator>();
		m_AnimationEventSystem = GetComponent<AnimationEventSystem>();
		InitBtns();
	}

	private void InitBtns()
	{
        // Chosen once at init: Simplified Chinese gets the WeChat share button in place of the
        // generic one.
        if (Utils.IsChineseSimplified())
		{
			m_BtnShare.SetActive(false);
			m_BtnWechat.SetActive(true);
		}
		else
		{
			m_BtnShare.SetActive(true);
			m_BtnWechat.SetActive(false);
		}
	}

	private void OpenGiftCutdown()
	{
		// Runs once per second from DisableOpenGift. With 3 left it ticks to 2 and 1, updating the
		// label each time, then at 0 it cancels itself and enables the gift.
		m_OpenGiftLeftTime--;
		if (m_OpenGiftLeftTime <= 0)
		{
			CancelInvoke("OpenGiftCutdown");
			EnableOpenGift();
		}
		else
		{
			m_OpenGiftCutdownLabel.text = HEUtils.GetSecondFormatString(m_OpenGiftLeftTime);
		}
	}

	private bool IsCanShowInterstitial(int score)
	{
		if (HESingleton<GameDataManager>.Instance.IsRemoveAd())
		{
			return false;
		}
		return HESingleton<GameDataManager>.Instance.adsData.CanShowInterstitial(score);
	}

	protected override void OnClickButtons(GameObject sender)
	{
		// Locks out input once an exit is chosen, until the screen is shown again.
		if (!m_Clickable)
		{
			return;
		}
		HESingleton<AudioManager>.Instance.PlayBtnClickEffect();
		// Reset on every click, so buttons that stay on this screen leave no exit target behind.
		m_NeedHideBackground = false;
		m_GotoUIType = UIDirector.UIType.None;
		switch (sender.name)
		{
		// Exit buttons share one pattern: lock input, record the target and whether to hide the
		// background, subscribe OnCloseComplete, then play "Out". The screen switch happens only
		// when the animation event arrives.
		case "btnHome":
			m_Clickable = false;
			m_GotoUIType = UIDirector.UIType.MainMenuUI;
			m_NeedHideBackground = true;
			if (m_AnimationEventSystem != null)
			{
				m_AnimationEventSystem.OnAnimationEvent += OnCloseComplete;
			}
			m_Animator.SetTrigger("Out");
			break;
        case "btnAchievement":
			m_Clickable = false;
			m_GotoUIType = UIDirector.UIType.GameAchievementUI;
			m_NeedHideBackground = true;
			if (m_AnimationEventSystem != null)
			{
				m_AnimationEventSystem.OnAnimationEvent += OnCloseComplete;
			}
			m_Animator.SetTrigger("Out");
			break;
		case "btnShare":
			{
				// The share message is the death tip plus a localized suffix formatted with the
				// current score.
				string message = m_DieTip.text + string.Format(HESingleton<HELocalization>.Instance.Translate("kGameOverShareExt", null, null), HESingleton<GameDataManager>.Instance.Score);
				HEPlatform.Share(message, HESingleton<ShareManager>.Instance.GetGlobalShareFullpath(), "https://play.google.com/store/apps/details?id=com.beltedor.Alien");
				break;
			}
		case "btnWechat":
			DoWechatShare();
			break;
		case "btnRanking":
			HEGameKit.ShowLeaderboard();
			break;
		case "btnHE":
            Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Games+Studio");
			break;
		case "btnGoGacha":
			// Gold is checked again because it may have changed since CheckGachaBtn ran; the 100
			// is deducted before the gacha popup opens.
			if (HESingleton<GameDataManager>.Instance.gold >= 100)
			{
				HESingleton<GameDataManager>.Instance.AddGold(-100);
				HEUIManager<UIDirector>.Instance.ShowPopup(UIDirector.UIType.GachaUI);
			}
			break;
		case "btnGift":
			if (HESingleton<GameDataManager>.Instance.giftData.CanGetGift())
			{
				HEUIManager<UIDirector>.Instance.ShowPopup(UIDirector.UIType.GiftUI);
			}
			break;
		case "btnWatchAD":
		{
			ShowOptions showOptions = new ShowOptions();
			// The reward is granted only in OnLookAdCallback, and only for a finished view.
			showOptions.resultCallback = OnLookAdCallback;
			AdManager.Instance.ShowAdVideo(showOptions);
			HEGspKit.DC101("ads", "hit_video_ads", string.Empty);
			break;
		}
		case "btnReplay":
			m_Clickable = false;
			m_GotoUIType = UIDirector.UIType.InGameUI;
			m_NeedHideBackground = true;
			if (m_AnimationEventSystem != null)
			{
				m_AnimationEventSystem.OnAnimationEvent += OnCloseComplete;
			}
			m_Animator.SetTrigger("Out");
			// The game restarts at once while the out animation plays; InGameUI is shown after the
			// animation ends.
			HESingleton<GameManager>.Instance.GameRestart();
			break;
		case "btnGoMenu":
			// Unlike the other exits, this one leaves the background shown for the food selection
			// screen.
			m_Clickable = false;
			m_GotoUIType = UIDirector.UIType.SelectFoodUI;
			if (m_AnimationEventSystem != null)
			{
				m_AnimationEventSystem.OnAnimationEvent += OnCloseComplete;
			}
			m_Animator.SetTrigger("Out");
			break;
		}
	}

	private void OnLookAdCallback(ShowResult result)
	{
		// A skipped or failed view gives nothing. A finished one adds 88 gold and rechecks the
		// gacha button, which can now appear once gold reaches 100.
		if (result == ShowResult.Finished)
		{
			Debug.Log("Look End");
			ShowCoinEffect();
			HESingleton<GameDataManager>.Instance.AddGold(88);
			CheckGachaBtn();
		}
	}

	private void DoWechatShare()
	{
		HESingleton<ShareManager>.Instance.ShareGameOverWechat(m_DieTip.text, HESingleton<GameDataManager>.Instance.Score);
		HEGspKit.DC101("share", "share_score", string.Empty);
		m_Animator.SetTrigger("Idle");
        // Sharing clears the highlight that SetContent turned on for high scores.
        if (m_ShareEffect.activeInHierarchy)
		{
			m_ShareEffect.SetActive(false);
		}
	}

	private void OnCloseComplete(AnimationEventArgs args)
	{
		// Unsubscribes first so navigation runs once per exit; the handler is added only when an
		// exit is chosen.
		if (m_AnimationEventSystem != null)
		{
			m_AnimationEventSystem.OnAnimationEvent -= OnCloseComplete;
		}
		// None means no exit was chosen, so nothing opens and the background stays as it is.
		if (m_GotoUIType != UIDirector.UIType.None)
		{
			if (m_NeedHideBackground)
			{
				HEUIManager<UIDirector>.Instance.HideBackground();
			}
			HEUIManager<UIDirector>.Instance.ShowUI(m_GotoUIType);
		}
	}

	private void ChooseDieTipFont()
	{
		int fontSize = m_DieTip.fontSize;
		// The current font size is kept, and a custom font is swapped in only when FontManager has
		// one.
		if (HESingleton<FontManager>.Instance.HasCustomFont())
		{
			m_DieTip.font = HESingleton<FontManager>.Instance.ChooseFont(fontSize);
		}
	}

	public override void OnClickEscapeButton()
	{
		// Escape acts only when no popup is on top, so it doesn't close this screen behind one, and
		// not once an exit is chosen.
		if (m_Clickable && HEUIManager<UIDirector>.Instance.popupCount == 0)
		{
			m_Clickable = false;
			m_GotoUIType = UIDirector.UIType.MainMenuUI;
			m_NeedHideBackground = true;
			if (m_AnimationEventSystem != null)
			{
				m_AnimationEventSystem.OnAnimationEvent += OnCloseComplete;
			}
			m_Animator.SetTrigger("Out");
		}
	}
}
