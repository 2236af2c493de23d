// Stand-in for UnityEngine.Events (Unity engine): UnityAction delegates and UnityEvent with runtime listeners.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    // Listeners are runtime state: the list is private and not serialized, so Instantiate does not copy it.
    [Serializable]
    public class UnityEvent
    {
        [NonSerialized]
        private List<UnityAction> m_Calls;

        public void AddListener(UnityAction call)
        {
            if (m_Calls == null)
            {
                m_Calls = new List<UnityAction>();
            }
            m_Calls.Add(call);
        }

        /// <summary>
        /// List.Remove drops only the first copy of a listener added twice, while Unity's
        /// RemoveListener drops every matching call.
        /// </summary>
        public void RemoveListener(UnityAction call)
        {
            if (m_Calls != null)
            {
                m_Calls.Remove(call);
            }
        }

        public void RemoveAllListeners()
        {
            if (m_Calls != null)
            {
                m_Calls.Clear();
            }
        }

        public void Invoke()
        {
            if (m_Calls == null)
            {
                return;
            }
            foreach (UnityAction call in m_Calls.ToArray())
            {
                call();
            }
        }
    }

    [Serializable]
    public abstract class UnityEvent<T0>
    {
        [NonSerialized]
        private List<UnityAction<T0>> m_Calls;

        public void AddListener(UnityAction<T0> call)
        {
            if (m_Calls == null)
            {
                m_Calls = new List<UnityAction<T0>>();
            }
            m_Calls.Add(call);
        }

        /// <summary>
        /// As in the event without arguments, only the first matching copy is removed, while Unity
        /// removes them all.
        /// </summary>
        public void RemoveListener(UnityAction<T0> call)
        {
            if (m_Calls != null)
            {
                m_Calls.Remove(call);
            }
        }

        public void RemoveAllListeners()
        {
            if (m_Calls != null)
            {
                m_Calls.Clear();
            }
        }

        public void Invoke(T0 arg0)
        {
            if (m_Calls == null)
            {
                return;
            }
            foreach (UnityAction<T0> call in m_Calls.ToArray())
            {
                call(arg0);
            }
        }
    }
}
