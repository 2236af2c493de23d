/*
 * When the animator leaves a state with this behaviour, it notifies the AnimationEventSystem on
 * the same object, if there is one.
 */
using UnityEngine;

public class AnimationComplete : StateMachineBehaviour {

	override public void OnStateExit (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        AnimationEventSystem eventSystem = animator.GetComponent<AnimationEventSystem>();
        if (eventSystem)
        {
            eventSystem.TriggerCompleteEvent();
        }
    }
}
