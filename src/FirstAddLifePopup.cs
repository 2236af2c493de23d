/*
 * Shows a one-off popup that pauses play while it is open. Showing activates the object, plays the
 * "In" animation, pauses GameManager and raises the background. The OK button and escape both
 * subscribe OnCloseComplete to the animation event source and then trigger "Out", so the next
 * animation event asks the UI manager to hide the popup. The hide callback then resumes the game.
 */
using UnityEngine;

public class FirstAddLifePopup : HEBaseUI 
{
	private Animator m_Animator;
	private AnimationEventSystem m_AnimationEventSystem;

	protected override void DidHideUI ()
	{
		gameObject.SetActive (false);
		HEUIManager<UIDirector>.Instance.HideBackground ();
		GameManager.Instance.Resume ();
	}

	protected override void DidShowUI ()
	{
		gameObject.SetActive (true);
		m_Animator.SetTrigger ("In");
		GameManager.Instance.Pause ();

		HEUIManager<UIDirector>.Instance.ShowBackground (true);
	}

	protected override void InitUI ()
	{
		m_Animator = GetComponent<Animator> ();
		m_AnimationEventSystem = GetComponent<AnimationEventSystem> ();
	}

	protected override void OnClickButtons (GameObject sender)
	{
		AudioManager.Instance.PlayBtnClickEffect ();
		switch (sender.name) {
		case "btnOk":
			if (m_AnimationEventSystem != null) {
				m_AnimationEventSystem.OnAnimationEvent += OnCloseComplete;
			}
			m_Animator.SetTrigger ("Out");
			break;
		}
	}

	/// <summary>
	/// The handler ignores its args, so any animation event closes the popup; unsubscribing first
	/// stops later animation events from closing it again.
	/// </summary>
	private void OnCloseComplete(AnimationEventArgs args)
	{
		if (m_AnimationEventSystem != null) {
			m_AnimationEventSystem.OnAnimationEvent -= OnCloseComplete;
		}
		HEUIManager<UIDirector>.Instance.HidePopup (UIDirector.UIType.FirstAddLifePopup);
	}

    public override void OnClickEscapeButton()
    {
        if (m_AnimationEventSystem != null)
        {
            m_AnimationEventSystem.OnAnimationEvent += OnCloseComplete;
        }
        m_Animator.SetTrigger("Out");
    }
}
