/*
 * Marks play in progress: while shown, the top bar disables buying gold and shows a pause button,
 * and escape pauses unless a popup is open.
 */
using UnityEngine;
using UnityEngine.UI;

public class InGameUI : HEBaseUI
{
	protected override void DidHideUI()
	{
		gameObject.SetActive(false);
		HEUIManager<UIDirector>.Instance.topHead.EnableBuyGold();
	}

	protected override void DidShowUI()
	{
		gameObject.SetActive(true);
		HEUIManager<UIDirector>.Instance.topHead.DisableBuyGold();
		HEUIManager<UIDirector>.Instance.topHead.ShowPauseButton();
	}

	protected override void InitUI()
	{
	}

	protected override void OnClickButtons(GameObject sender)
	{
	}

	public override void OnClickEscapeButton()
	{
		if (HEUIManager<UIDirector>.Instance.popupCount == 0)
		{
			HEUIManager<UIDirector>.Instance.topHead.DoPause();
		}
	}
}
