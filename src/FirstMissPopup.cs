/*
 * Runs a modal popup: showing it activates the object, fires the "In" animator trigger, pauses the
 * GameManager and takes a reference on UIDirector's shared dimmed background, and hiding it undoes
 * these steps. Closing takes two steps: btnOk or escape subscribes OnCloseComplete and fires
 * "Out", and UIDirector.HidePopup runs only after the animator raises an event.
 */
using UnityEngine;

public class FirstMissPopup : HEBaseUI {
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
		// The handler ignores args, so the first animation event raised after subscribing closes
		// the popup.
		if (m_AnimationEventSystem != null) {
			m_AnimationEventSystem.OnAnimationEvent -= OnCloseComplete;
		}
		HEUIManager<UIDirector>.Instance.HidePopup (UIDirector.UIType.FirstMissPopup);
	}
	public override void OnClickEscapeButton(){
		if (m_AnimationEventSystem != null) {
			m_AnimationEventSystem.OnAnimationEvent += OnCloseComplete;
		}
		m_Animator.SetTrigger("Out");
	}
}
