using UnityEngine;
using System.Collections;

/// <summary>
/// Just uesd to send animation event to end user.
/// </summary>
public class ParticleEvent : MonoBehaviour {

	// Use this for initialization
	void Start () {

        // Without a ParticleSystem no completion event is ever sent.
        ParticleSystem ps = GetComponent<ParticleSystem>();
        if (ps != null) {
            StartCoroutine(OnComplete(ps.duration));
        }
	}

    /// <summary>
    /// Fires once after one duration of the particle system, ignoring looping.
    /// </summary>
    IEnumerator OnComplete(float wait) {
        yield return new WaitForSeconds(wait);

        AnimationEventSystem eventSystem = GetComponent<AnimationEventSystem>();
        if (eventSystem != null) {
            eventSystem.TriggerCompleteEvent();
        }
    }
}
