/*
 * Raises a C# event carrying an integer message and an optional data dictionary. Subscribers
 * attach to OnAnimationEvent, and ReceiveEvent or TriggerCompleteEvent wrap a message in
 * AnimationEventArgs and call them.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnimationEventArgs : System.EventArgs {
    private int m_Message;
    public AnimationEventArgs(int message) {
        m_Message = message;
    }

    public int message {
        get{ return m_Message;}

    }

    /// <summary>
    /// Stays null unless a caller assigns it; neither raise method in AnimationEventSystem fills
    /// it.
    /// </summary>
    private Dictionary<string, object> m_Data;
    public Dictionary<string, object> data {
        get { return m_Data; }
        set { m_Data = value; }
    }
}

public class AnimationEventSystem : MonoBehaviour {

    public delegate void AnimationEventHandler(AnimationEventArgs e);
    public event AnimationEventHandler OnAnimationEvent;

    /// <summary>
    /// Passes the integer straight through as the message; with no subscribers nothing happens.
    /// </summary>
    private void ReceiveEvent(int type) {
        if (OnAnimationEvent != null) {
            OnAnimationEvent(new AnimationEventArgs(type));
        }

    }

    /// <summary>
    /// The completion message is always AnimationEvent.hideComplete.
    /// </summary>
    public void TriggerCompleteEvent() {
        if (OnAnimationEvent != null) {
            OnAnimationEvent(new AnimationEventArgs(AnimationEvent.hideComplete));
        }
    }

}
