/*
 * Runs the gold shop. Each buy button requests a payment for one product id and logs a matching
 * event, and PaymentComplete turns a successful result into gold, unlocked foods and ad removal.
 * The restore button is hidden at init when found and reuses the same callback. Closing plays the
 * "Out" animation and hides the popup from the animation event; on hide, the game-over screen
 * refreshes its gacha button when it is the current UI.
 */
using UnityEngine;
using DG.Tweening;

public class ShopUI : HEBaseUI 
{
	private Animator m_Animator;
	private AnimationEventSystem m_AnimationEventSystem;

	protected override void DidHideUI ()
	{
		gameObject.SetActive (false);
		// The refresh runs only when the game-over screen is the current UI type.
		if (HEUIManager<UIDirector>.Instance.curUIType == UIDirector.UIType.GameOverUI) {
			(HEUIManager<UIDirector>.Instance.GetUI (UIDirector.UIType.GameOverUI) as GameOverUI).CheckGachaBtn ();
		}
	}

	protected override void DidShowUI ()
	{
		gameObject.SetActive (true);
		m_Animator.SetTrigger ("In");
	}

	protected override void InitUI ()
	{
		m_Animator = GetComponent<Animator> ();
		m_AnimationEventSystem = GetComponent<AnimationEventSystem> ();

		var restoreBtn = FindUtil.FindGameObject ("btnRestoreIAP", transform);
		Debug.Log ("restoreBtn:" + restoreBtn);
		if (restoreBtn != null) {
			restoreBtn.SetActive (false);
		}
	}

	protected override void OnClickButtons(GameObject sender)
	{
		AudioManager.Instance.PlayBtnClickEffect ();
		switch (sender.name) {
		case "btnBuy01":
			HEGspKit.RequestPayment ("hotpot_iap001", PaymentComplete);
			HEGspKit.DC101 ("buy", "buy_1500");
			break;
		case "btnBuy02":
			HEGspKit.RequestPayment ("hotpot_iap002", PaymentComplete);
			HEGspKit.DC101 ("buy", "buy_3200");
			break;
		case "btnBuy03":
			HEGspKit.RequestPayment ("hotpot_iap003", PaymentComplete);
			HEGspKit.DC101 ("buy", "buy_7200");
			break;
		case "btnBuy04":
			HEGspKit.RequestPayment ("hotpot_iap004", PaymentComplete);
			HEGspKit.DC101 ("buy", "buy_all");
			break;
		case "btnRestoreIAP":
			// Whatever the restore reports reaches PaymentComplete and is granted through the same
			// mapping as a new purchase.
			HEGspKit.RestoreIAP(PaymentComplete);
			break;
		case "btnBack":
			if (m_AnimationEventSystem != null) {
				m_AnimationEventSystem.OnAnimationEvent += OnCloseComplete;
			}
			m_Animator.SetTrigger ("Out");
			break;
		}
	}

    public override void OnClickEscapeButton()
    {
        if (m_AnimationEventSystem != null)
        {
            m_AnimationEventSystem.OnAnimationEvent += OnCloseComplete;
        }
        m_Animator.SetTrigger("Out");
    }

    private void PaymentComplete(bool result, string identifier)
    {
        // A failed result grants nothing. Every known id removes ads; iap004 unlocks foods instead
        // of gold, so gold stays 0 and AddGold is skipped, as it is for unknown ids.
        if (result)
        {
            int gold = 0;
            switch (identifier)
            {
                case "hotpot_iap001":
			gold = 1200;
			GameDataManager.Instance.SetRemoveAd ();
                    break;
                case "hotpot_iap002":
			gold = 3200;
			GameDataManager.Instance.SetRemoveAd ();
                    break;
                case "hotpot_iap003":
			gold = 7200;
			GameDataManager.Instance.SetRemoveAd ();
                    break;
                case "hotpot_iap004":
			GameDataManager.Instance.foodData.UnLock100Food();
			GameDataManager.Instance.SetRemoveAd ();
                    break;
                default:
                    break;
            }

            if (gold > 0)
            {
				Debug.Log("Add Gold:" + gold);
                GameDataManager.Instance.AddGold(gold);
            }
        }
    }

	private void OnCloseComplete(AnimationEventArgs args)
	{
		if (m_AnimationEventSystem != null) {
			m_AnimationEventSystem.OnAnimationEvent -= OnCloseComplete;
		}
		// Unsubscribing before hiding keeps a later animation's events from closing the shop.
		HEUIManager<UIDirector>.Instance.HidePopup (UIDirector.UIType.ShopUI);
	}
}
