/*
 * Shows a modal popup that pauses the GameManager and dims the screen through UIDirector's
 * reference-counted background while open, then resumes and releases the background when hidden. A
 * close request from btnOk or escape only fires the "Out" trigger and subscribes OnCloseComplete,
 * which unsubscribes and asks UIDirector to hide this popup type.
 */
using UnityEngine;

public class FirstPocketPopup : HEBaseUI {
	Animator m_Animator;

	AnimationEventSystem m_AnimationEventSystem;
	// Use this for initialization

	protected override void InitUI(){
		m_Animator = GetComponent<Animator> ();
		m_AnimationEventSystem = GetComponent<AnimationEventSystem> ();

	}

	protected override void DidShowUI(){
		gameObject.SetActive(true);
		m_Animator.SetTrigger("In");

		HESingleton<GameManager>.Instance.Pause ();

		// Each show adds one background reference that DidHideUI removes, so the dim layer fades
		// out only when no other holder remains.
		HEUIManager<UIDirector>.Instance.ShowBackground();
	}


	protected override void DidHideUI(){
		gameObject.SetActive(false);
		HEUIManager<UIDirector>.Instance.HideBackground();
		HESingleton<GameManager>.Instance.Resume ();
	}

	protected override void OnClickButtons(GameObject sender){
		HESingleton<AudioManager>.Instance.PlayBtnClickEffect ();
		switch (sender.name) {
		case "btnOk":
			if (m_AnimationEventSystem != null) {
				m_AnimationEventSystem.OnAnimationEvent += OnCloseComplete;
			}
			m_Animator.SetTrigger ("Out");
			break;
		}
	}
	void OnCloseComplete(AnimationEventArgs args){
		if (m_AnimationEventSystem != null) {
			m_AnimationEventSystem.OnAnimationEvent -= OnCloseComplete;
		}
		HEUIManager<UIDirector>.Instance.HidePopup (UIDirector.UIType.FirstPocketPopup);
	}
	public override void OnClickEscapeButton(){
		if (m_AnimationEventSystem != null) {
			m_AnimationEventSystem.OnAnimationEvent += OnCloseComplete;
		}
		m_Animator.SetTrigger("Out");
	}
}
