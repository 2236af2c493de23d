/*
 * Wraps the food's child Animator. Pausing sets the speed to 0 and resuming sets it to 1, so the
 * current state is kept. Init must run before any other call.
 */
using UnityEngine;

public class FoodAnimController : MonoBehaviour
{
    private Animator m_Anim;
    private AnimationEventSystem m_AnimationEventSystem;

    public void Init()
    {
        m_Anim = GetComponentInChildren<Animator>();
    }
    
    public void Play(string anim)
    {
        m_Anim.Play(anim);
    }

    public void SetTrigger(string trigger)
    {
        m_Anim.SetTrigger(trigger);
    }

    public void StopAnim()
    {
        m_Anim.speed = 0;
    }

    public void ResumeAnim()
    {
        m_Anim.speed = 1;
    }
}
