/*
 * Registers with SlowMotionManager, then while in game eases the object's scale toward 1.25 times
 * its original scale during slow motion and back to the original otherwise.
 */
using UnityEngine;

public class SlowMotionItemController : MonoBehaviour
{
    private Vector3 m_OriginScale;

    public bool m_SlowMotion;

    private Transform m_Transform;
    private void Awake()
    {
        m_Transform = transform;
        // The original scale is taken in Awake, before LateUpdate can change it.
        m_OriginScale = m_Transform.localScale;
    }

    private void Start()
    {
        HESingleton<SlowMotionManager>.Instance.Regist(this);
    }

    private void LateUpdate()
    {
        if (!GameContext.InGame)
            return;

        Vector3 source = m_Transform.localScale;
        if (m_SlowMotion)
        {
            // Each frame covers 2% of the gap when growing and 5% when shrinking back, so the
            // return is faster than the growth.
            m_Transform.localScale = Vector3.Lerp(source, 1.25f * m_OriginScale, 0.02f);
        }
        else
        {
            m_Transform.localScale = Vector3.Lerp(source, m_OriginScale, 0.05f);
        }

    }

    public void StartSlowMotion()
    {
        m_SlowMotion = true;
    }

    public void StopSlowMotion()
    {
        m_SlowMotion = false;
    }
}
