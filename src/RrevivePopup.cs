/*
 * Offers a revive with a five-second countdown. On show it resets the counter to 5, starts a
 * one-second repeating tick, raises the background and disables the pause button; DidHideUI stops
 * the tick and restores both. Reviving hides the popup at once and plays a video ad whose callback
 * revives the player. Closing, escape or the countdown reaching zero all lead to DoClose, which
 * picks the next screen.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using System.Collections.Generic;

public class RrevivePopup : HEBaseUI 
{
	[SerializeField] private Text m_CutdownLabel;
	private float m_CutdownTime = 5;

	private Animator m_Animator;
	private AnimationEventSystem m_AnimationEventSystem;

	protected override void DidHideUI ()
	{
		CancelInvoke ("Cutdown");

		gameObject.SetActive (false);

		HEUIManager<UIDirector>.Instance.topHead.EnablePause ();
		HEUIManager<UIDirector>.Instance.HideBackground ();
	}

	protected override void DidShowUI ()
	{
		m_CutdownTime = 5;
		m_CutdownLabel.text = m_CutdownTime.ToString ();

		gameObject.SetActive (true);
		m_Animator.SetTrigger ("In");

		InvokeRepeating ("Cutdown", 1, 1);

		HEUIManager<UIDirector>.Instance.ShowBackground (true);
		HEUIManager<UIDirector>.Instance.topHead.DisablePause ();
		HEGspKit.DC101 ("ads", "pop_video_ads" );
	}

	protected override void InitUI ()
	{
		m_Animator = GetComponent<Animator> ();
		m_AnimationEventSystem = GetComponent<AnimationEventSystem> ();
	}

	private void Cutdown()
	{
		// The first tick comes one second after showing and turns 5 into 4; after the fifth tick
		// the label reads 0, the repeat is cancelled and DoClose runs without the out animation.
		m_CutdownTime--;
		m_CutdownLabel.text = m_CutdownTime.ToString ();

		if (m_CutdownTime <= 0) {
			CancelInvoke ("Cutdown");
			DoClose ();
		}
	}

	private void OnShowAdCallback(ShowResult result)
	{
		Debug.Log ("Ad result:" + result);
		// The result is only logged, so Revive runs for every ShowResult the ad reports.
		GameManager.Instance.Revive ();
	}

	protected override void OnClickButtons (GameObject sender)
	{
		AudioManager.Instance.PlayBtnClickEffect ();
		switch (sender.name) {
		case "ReviveBtn":
			Debug.Log ("havah####3");
			HEUIManager<UIDirector>.Instance.HideInGamePopup (UIDirector.UIType.RevivePopup);
			ShowOptions op = new ShowOptions ();
			op.resultCallback = OnShowAdCallback;
			AdManager.Instance.ShowAdVideo (op);
			HEGspKit.DC101 ("ads", "hit_pop_video_ads" );
			break;
		case "Btn_close":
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

	private void DoClose()
	{
		HEUIManager<UIDirector>.Instance.HideInGamePopup (UIDirector.UIType.RevivePopup);
		// Fallback order: the appraise popup comes first when allowed, then a pending new
		// achievement, and only then the game-over screen.
		if (GameDataManager.Instance.CanAppraise ()) {
			HEUIManager<UIDirector>.Instance.ShowPopup (UIDirector.UIType.AppraisePopup);
		} else {
			List<GameAchievement.AchievementItem> list = GameAchievement.Instance.GetFirstCompleteArchievement ();

			if (list.Count > 0) {
				HEUIManager<UIDirector>.Instance.ShowNewAchievement ();
			} else {
				HEUIManager<UIDirector>.Instance.ShowUI (UIDirector.UIType.GameOverUI);
			}
		}
	}

	private void OnCloseComplete(AnimationEventArgs args)
	{
		if (m_AnimationEventSystem != null) {
			m_AnimationEventSystem.OnAnimationEvent -= OnCloseComplete;
		}

		DoClose ();
	}
}
