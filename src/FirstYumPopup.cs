/*
 * Drives a modal popup through UIDirector: while shown it keeps the GameManager paused and holds a
 * reference on the shared background, and on hide it releases both. Dismissal fires the "Out"
 * trigger and defers the actual HidePopup call to OnCloseComplete, which runs on the next
 * animation event and then unsubscribes itself.
 */
using UnityEngine;

public class FirstYumPopup : HEBaseUI {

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
		if (m_AnimationEventSystem != null) {
			m_AnimationEventSystem.OnAnimationEvent -= OnCloseComplete;
		}
		HEUIManager<UIDirector>.Instance.HidePopup (UIDirector.UIType.FirstYumPopup);
	}
	public override void OnClickEscapeButton(){
		// Escape takes the same close path as btnOk, but without the click sound.
		if (m_AnimationEventSystem != null) {
			m_AnimationEventSystem.OnAnimationEvent += OnCloseComplete;
		}
		m_Animator.SetTrigger("Out");
	}
}
