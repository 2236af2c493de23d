/*
 * Sets the LeftStick and RightStick children relative to the rest angles captured in Awake. Open
 * turns them 2 degrees in opposite directions, close 2.5 degrees the other way, and idle back to
 * rest, each by DOTween over the given time. Start closes them instantly.
 */
using UnityEngine;
using DG.Tweening;

public class OpenCloseSticksController : MonoBehaviour {
    #region Context
    Transform m_Transform;
    Transform m_LeftStick;
    Transform m_RightStick;
    Vector3 m_LeftAnglesOrigin;
    Vector3 m_RightAnglesOrigin;
    #endregion

    void Awake() {
        m_Transform = transform;
        m_LeftStick = m_Transform.Find("LeftStick");
        m_RightStick = m_Transform.Find("RightStick");
        m_LeftAnglesOrigin = m_LeftStick.localEulerAngles;
        m_RightAnglesOrigin = m_RightStick.localEulerAngles;
    }

    // Use this for initialization
    void Start () {
        CloseSticks();
    }


    public void OpenSticks(float time) {
        m_LeftStick.DOLocalRotate(m_LeftAnglesOrigin + new Vector3(0, 0, 2.0f), time, RotateMode.Fast);
        m_RightStick.DOLocalRotate(m_RightAnglesOrigin + new Vector3(0, 0, -2.0f), time, RotateMode.Fast);
    }

    public void IdleSticks(float time = 0) {
        m_LeftStick.DOLocalRotate(m_LeftAnglesOrigin, time, RotateMode.Fast);
        m_RightStick.DOLocalRotate(m_RightAnglesOrigin, time, RotateMode.Fast);
    }

    /// <summary>
    /// A time of 0 applies the close at once; BackToPrevious calls it like that on every tween
    /// update.
    /// </summary>
    public void CloseSticks(float time = 0) {
        m_LeftStick.DOLocalRotate(m_LeftAnglesOrigin + new Vector3(0, 0, -2.5f), time, RotateMode.Fast);
        m_RightStick.DOLocalRotate(m_RightAnglesOrigin + new Vector3(0, 0, 2.5f), time, RotateMode.Fast);
    }
}
