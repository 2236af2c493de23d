/*
 * Shows a pause overlay with a banner ad: showing enables the banner and logs a display event, and
 * hiding turns the banner off. The resume button and escape both go through TopHead.DoPause, which
 * toggles on the current pause flag.
 */
using UnityEngine;
using DG.Tweening;

public class PausePopup : HEBaseUI 
{	
	protected override void DidHideUI ()
	{
		gameObject.SetActive (false);
		AdManager.Instance.SetBannerViewEnable (false);
	}

	protected override void DidShowUI ()
	{
		gameObject.SetActive (true);
		AdManager.Instance.SetBannerViewEnable (true);
		HEGspKit.DC101 ( "ads", "display_banner_ads");
	}

	protected override void InitUI ()
	{
		
	}

	protected override void OnClickButtons (GameObject sender)
	{
		AudioManager.Instance.PlayBtnClickEffect ();
		switch (sender.name) {
		case "btn_startPause":
			HEUIManager<UIDirector>.Instance.topHead.DoPause();
			HEGspKit.DC101 ("ads", "hit_banner_ads");
			break;
		}
	}

    public override void OnClickEscapeButton()
    {
        HEUIManager<UIDirector>.Instance.topHead.DoPause();
    }
}
