/*
 * Modal popup whose show hook activates it, fires "In", pauses the GameManager and adds a
 * reference to UIDirector's shared background; its hide hook deactivates it, releases the
 * background and resumes the game. btnOk and escape subscribe OnCloseComplete to the animation
 * events before firing "Out", so UIDirector.HidePopup is reached only from that handler.
 */
using UnityEngine;

public class FirstPlayGamePopup : HEBaseUI {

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
		
		// Paired with Resume in DidHideUI, so each show must be matched by a hide or the game
		// stays paused.
		HESingleton<GameManager>.Instance.Pause ();
		
		HEUIManager<UIDirector>.Instance.ShowBackground();
		
	}
	
	
	protected override void DidHideUI(){
		gameObject.SetActive(false);
		HEUIManager<UIDirector>.Instance.HideBackground();
		HESingleton<GameManager>.Instance.Resume ();
		Debug.Log ("hide***************");
	}
	
	protected override void OnClickButtons(GameObject sender){
		HESingleton<AudioManager>.Instance.PlayBtnClickEffect ();
		switch (sender.name) {
		case "btnOk":
			if (m_AnimationEventSystem != null) {
				m_AnimationEventSystem.OnAnimationEvent += OnCloseComplete;
			}
			// Nothing is hidden here; hiding waits for OnCloseComplete.
			m_Animator.SetTrigger ("Out");
			break;
		}
	}
	void OnCloseComplete(AnimationEventArgs args){
		if (m_AnimationEventSystem != null) {
			m_AnimationEventSystem.OnAnimationEvent -= OnCloseComplete;
		}
		HEUIManager<UIDirector>.Instance.HidePopup (UIDirector.UIType.FirstPlayGamePopup);
	}
	public override void OnClickEscapeButton(){
		if (m_AnimationEventSystem != null) {
			m_AnimationEventSystem.OnAnimationEvent += OnCloseComplete;
		}
		m_Animator.SetTrigger("Out");
	}
}
