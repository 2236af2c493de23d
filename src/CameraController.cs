using UnityEngine;

/// <summary>
/// On the main camera. During slow motion it glides part of the way toward the focused point and
/// afterwards back to where it was, on real time (slow motion runs at timeScale 0.2).
/// </summary>
public class CameraController : MonoBehaviour
{
    [SerializeField]
    private float m_FollowRatio = 0.3f;
    [SerializeField]
    private float m_Speed = 5f;

    private bool m_HasRestPosition = false;
    private Vector3 m_RestPosition;
    private Vector3 m_TargetPosition;
    private bool m_Moving = false;

    public void StartFollow(Vector3 targetPos)
    {
        if (!m_HasRestPosition)
        {
            m_RestPosition = transform.position;
            m_HasRestPosition = true;
        }
        // The camera keeps its own depth.
        Vector3 focus = new Vector3(targetPos.x, targetPos.y, m_RestPosition.z);
        m_TargetPosition = Vector3.Lerp(m_RestPosition, focus, m_FollowRatio);
        m_Moving = true;
    }

    public void StopFollow()
    {
        if (!m_HasRestPosition)
        {
            return;
        }
        m_TargetPosition = m_RestPosition;
        m_HasRestPosition = false;
        m_Moving = true;
    }

    private void Update()
    {
        if (!m_Moving)
        {
            return;
        }
        transform.position = Vector3.Lerp(transform.position, m_TargetPosition, System.Math.Min(1f, m_Speed * Time.unscaledDeltaTime));
        if ((transform.position - m_TargetPosition).magnitude < 0.001f)
        {
            transform.position = m_TargetPosition;
            m_Moving = false;
        }
    }
}
