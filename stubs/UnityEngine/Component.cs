// Stand-in for the Unity engine's Component and Behaviour: the owner object, component queries, enabled state.
using System;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_GameObject;

        /// <summary>Creates a component already bound to its object, so its constructor may use gameObject.</summary>
        internal static Component Create(Type type, GameObject go)
        {
            if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
            {
                throw new ArgumentException("AddComponent: " + type + " is not a concrete Component type.");
            }
            Component c = (Component)RuntimeHelpers.GetUninitializedObject(type);
            c.m_GameObject = go;
            ConstructorInfo ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (ctor == null)
            {
                throw new MissingMethodException(type + " has no parameterless constructor.");
            }
            ctor.Invoke(c, null);
            return c;
        }

        public GameObject gameObject
        {
            get { return m_GameObject; }
        }

        public Transform transform
        {
            get { return m_GameObject.m_Transform; }
        }

        public override string name
        {
            get { return m_GameObject.name; }
            set { m_GameObject.name = value; }
        }

        public string tag
        {
            get { return m_GameObject.tag; }
            set { m_GameObject.tag = value; }
        }

        public bool CompareTag(string tag)
        {
            return m_GameObject.CompareTag(tag);
        }

        public T GetComponent<T>()
        {
            return m_GameObject.GetComponent<T>();
        }

        public Component GetComponent(Type type)
        {
            return m_GameObject.GetComponent(type);
        }

        public T[] GetComponents<T>()
        {
            return m_GameObject.GetComponents<T>();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return m_GameObject.GetComponentInChildren<T>(includeInactive);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return m_GameObject.GetComponentsInChildren<T>(includeInactive);
        }

        public T GetComponentInParent<T>()
        {
            return m_GameObject.GetComponentInParent<T>();
        }
    }

    public class Behaviour : Component
    {
        internal bool m_Enabled = true;
        internal bool m_Awoken;
        internal bool m_EnableSent;
        internal bool m_Started;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value)
                {
                    return;
                }
                m_Enabled = value;
                if (value)
                {
                    EngineActivate();
                }
                else if (m_EnableSent)
                {
                    m_EnableSent = false;
                    Engine.SendMessage(this, "OnDisable");
                }
            }
        }

        public bool isActiveAndEnabled
        {
            get { return m_EnableSent; }
        }

        /// <summary>Called when the behaviour becomes enabled and active in hierarchy (after OnEnable).</summary>
        internal virtual void OnEngineEnable()
        {
        }

        /// <summary>Called once a frame for every enabled behaviour on an active object.</summary>
        internal virtual void OnEngineTick(float scaledDt, float unscaledDt)
        {
        }

        /// <summary>Awake on first activation, then OnEnable when enabled.</summary>
        internal void EngineActivate()
        {
            if (!IsAlive || Engine.IsLoading || !m_GameObject.activeInHierarchy)
            {
                return;
            }
            if (!m_Awoken)
            {
                m_Awoken = true;
                Engine.SendMessage(this, "Awake");
            }
            if (m_Enabled && !m_EnableSent && IsAlive && m_GameObject.activeInHierarchy)
            {
                m_EnableSent = true;
                Engine.SendMessage(this, "OnEnable");
                try
                {
                    OnEngineEnable();
                }
                catch (Exception e)
                {
                    Engine.LogException(e);
                }
            }
        }

        /// <summary>The object left the active hierarchy: OnDisable, and its coroutines stop.</summary>
        internal void EngineDeactivate()
        {
            if (m_EnableSent)
            {
                m_EnableSent = false;
                Engine.SendMessage(this, "OnDisable");
            }
            if (this is MonoBehaviour mb)
            {
                Engine.StopCoroutines(mb, null);
            }
        }
    }
}
