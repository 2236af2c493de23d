/*
 * Shows a cross-promotion popup whose button image, link and bundle id come from SetData. SetData
 * has to run before the popup is shown, because DidShowUI copies the stored sprite onto the
 * button. Tapping the promotion records the bundle as used, opens the target through HEPlatform,
 * hides this popup, closes the main menu's promoto entry and grants 188 gold. The close button and
 * escape only hide the popup.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class PromotionUI : HEBaseUI 
{
	GameObject m_BtnAdForPormotion;

	string m_PromotionLinkUrl;
	string m_Bundle;
	Sprite m_Sprite;

	bool m_SelfShowed;

	protected override void InitUI ()
	{
		m_BtnAdForPormotion = transform.Find ("BtnAdForPromotion").gameObject;
	}

	protected override void DidShowUI ()
	{
		m_SelfShowed = !m_SelfShowed;

		gameObject.SetActive (true);
		m_BtnAdForPormotion.GetComponent<Button> ().image.sprite = m_Sprite;
		HEUIManager<UIDirector>.Instance.ShowBackground (true);
	}

	protected override void DidHideUI ()
	{		
		gameObject.SetActive (false);
		HEUIManager<UIDirector>.Instance.HideBackground ();
	}

	protected override void OnClickButtons(GameObject sender)
	{
		switch (sender.name) {
		case "BtnAdForPromotion":
			GameDataManager.Instance.SetUsedPromotion (m_Bundle);
			HEPlatform.OpenAppWithIdentifier(m_PromotionLinkUrl,true);
			HEUIManager<UIDirector>.Instance.HidePopup (UIDirector.UIType.PromotoPopup);
			(HEUIManager<UIDirector>.Instance.GetUI (UIDirector.UIType.MainMenuUI) as MainMenuUI).ClosePromoto ();

			GameDataManager.Instance.AddGold (188);
			break;
		case "BtnPromotionClose":
			HEUIManager<UIDirector>.Instance.HidePopup (UIDirector.UIType.PromotoPopup);
			break;
		default:
			// Any other button is only logged.
			Debug.Log ("undefine name:" + sender);
			break;
		}
	}

    public override void OnClickEscapeButton()
    {
        HEUIManager<UIDirector>.Instance.HidePopup(UIDirector.UIType.PromotoPopup);
    }

	public void SetData(string linkUrl, Sprite sprite,string bundleId)
	{
		Debug.Log ("Set Data");
		m_PromotionLinkUrl = linkUrl;
		m_Sprite = sprite;
		m_Bundle = bundleId;
	}
}
