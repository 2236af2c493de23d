/*
 * Base life circle for foods. Starting 0.5 s after Start, it polls every 0.5 s and calls Disappear
 * whenever IsToDisappear holds.
 */
using UnityEngine;

public class FoodLifeCircleController : MonoBehaviour {
    [HideInInspector]
    public float floatTime;

    protected FoodController m_FoodController;

    /// <summary>
    /// This Start is not virtual, so a subclass that declares its own Start must call base.Start to
    /// get the controller and the polling.
    /// </summary>
    protected void Start()
    {
        m_FoodController = GetComponent<FoodController>();
        InvokeRepeating("DisappearPolling", 0.5f, 0.5f);
    }

    private void DisappearPolling()
    {
        if (IsToDisappear())
        {
            Disappear();
        }
    }
    protected virtual bool IsToDisappear()
    {
        return false;
    }
    protected virtual void Disappear()
    {
    }
    protected void OnBite()
    {
        
    }
}
