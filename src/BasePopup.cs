/*
 * A plain popup: showing and hiding only switch its object on and off, and setting it up turns on
 * the ad banner through AdManager.
 */
using DG.Tweening;
using UnityEngine;

public class BasePopup : HEBaseUI
{

    protected override void DidHideUI()
    {
        gameObject.SetActive(false);
    }

    protected override void DidShowUI()
    {
        gameObject.SetActive(true);
    }

    protected override void InitUI()
    {
        AdManager.Instance.SetBannerViewEnable(true);
    }

    protected override void OnClickButtons(GameObject sender)
    {
        
    }

    public void ShowCorver()
    {

    }
}
