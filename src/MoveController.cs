/*
 * Makes a food wander inside a circle of m_Radius around where it stood at Init. It moves only in
 * FixedUpdate, only while GameContext.PotStatus is IDLE, and only while it is not paused or
 * stopped.
 */
using UnityEngine;

public class MoveController : MonoBehaviour
{
    public Vector3 CircleCenter = Vector3.zero;
    public float m_Radius;
    public float m_Speed;
    private Vector3 m_TargetPos = Vector3.zero;
    private bool m_InMove;
    /// <summary>
    /// Pause and Stop both clear this flag, and Resume sets it again whichever of the two cleared
    /// it.
    /// </summary>
    private bool m_CanMove = true;
    private Transform m_Transform;

    public void Init()
    {
        m_Transform = transform;
        CircleCenter = m_Transform.position;
        GenerateNextPos();
    }

    void FixedUpdate()
    {
        if (!m_CanMove)
            return;
        switch (GameContext.PotStatus)
        {
            case EPotStauts.IN_ANIM:
                break;
            case EPotStauts.IN_INVERT:
                break;
            case EPotStauts.IDLE:
                NormalMove();
                break;
        }
    }

    private void NormalMove()
    {
        if (Vector3.Distance(m_Transform.position, m_TargetPos) > 0.1f)
        {
            // Each fixed step moves 0.1 × m_Speed of the remaining distance. At speed 1 that is
            // 10%, so the food eases in and a new target is picked once it is within 0.1 units.
            m_Transform.position = Vector3.Lerp(m_Transform.position, m_TargetPos, 0.1f * m_Speed);
        }
        else
        {
            GenerateNextPos();
        }
    }

    private void GenerateNextPos()
    {
        var pos = CircleCenter;
        // Rejection sampling: points are drawn in the bounding square, and those not strictly
        // inside the circle are drawn again. m_Radius must be positive, because at 0 every sample
        // lands on the centre at distance 0 and the loop never ends.
        do
        {
            // Only x and y are sampled, so the target keeps the centre's z.
            pos.x = Random.Range(CircleCenter.x - m_Radius, CircleCenter.x + m_Radius);
            pos.y = Random.Range(CircleCenter.y - m_Radius, CircleCenter.y + m_Radius);

        } while (Vector3.Distance(pos, CircleCenter) >= m_Radius);

        m_TargetPos = pos;
    }
    
    public void Pause()
    {
        m_CanMove = false;
    }

    public void Resume()
    {
        m_CanMove = true;
    }

    public void Stop()
    {
        m_CanMove = false;
    }
}
