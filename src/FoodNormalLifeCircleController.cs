/*
 * A normal food sinks once FloatController has set CanSink after its idle time. Polling keeps
 * calling Sink while CanSink stays true.
 */
using UnityEngine;

public class FoodNormalLifeCircleController : FoodLifeCircleController
{
    protected override bool IsToDisappear()
    {
        return m_FoodController.m_FloatControllerScript.CanSink;
    }

    protected override void Disappear()
    {
        m_FoodController.m_FloatControllerScript.Sink();
    }
}
