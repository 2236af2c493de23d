/*
 * Makes an add-life food sink once chopsticks have aimed at it two or three times, after a random
 * delay.
 */
using UnityEngine;

public class FoodAddLifeLifeCircleController : FoodLifeCircleController
{
    private int AimedTimesNeededToDisappear;
    private bool m_IsToDisappear;
    // Use this for initialization
    private void Start()
    {
        // base.Start sets m_FoodController and starts the 0.5 s polling. Without it, IsToDisappear
        // would read a null controller.
        base.Start();
        // Integer Random.Range excludes the maximum, so this is 2 or 3.
        AimedTimesNeededToDisappear = Random.Range(2, 4);
        Debug.Log("AimedTimesNeededToDisappear: " + AimedTimesNeededToDisappear);
    }
    protected override bool IsToDisappear()
    {
        Debug.Log("AimedTimes: " + m_FoodController.GetAimedTimes());
        if (m_FoodController.GetAimedTimes() >= AimedTimesNeededToDisappear)
            return true;

        return false;
    }

    protected override void Disappear()
    {
        // Polling keeps reporting true after the threshold, so this flag makes the sink scheduling
        // happen once. The sink then runs 2 to 4 seconds later.
        if (m_IsToDisappear)
            return;
        m_IsToDisappear = true;
        float waitTime = Random.Range(2f, 4f);
        Debug.Log("AddLifeFood is to disappearwaitTime: " + waitTime);
        m_FoodController.m_FloatControllerScript.Invoke("Sink", waitTime);
    }
}
