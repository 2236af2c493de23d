// Stand-in for the Unity engine's GameObject: name, tag, layer, activation, components, GameObject.Find.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal Transform m_Transform;
        internal bool m_ActiveSelf = true;
        internal bool m_IsRoot;
        private string m_Tag = "Untagged";
        private int m_Layer;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, typeof(Transform), true)
        {
        }

        public GameObject(string name, params Type[] components)
            : this(name, Array.IndexOf(components, typeof(RectTransform)) >= 0 ? typeof(RectTransform) : typeof(Transform), true)
        {
            foreach (Type t in components)
            {
                if (!typeof(Transform).IsAssignableFrom(t))
                {
                    AddComponent(t);
                }
            }
        }

        /// <summary>register = false: a clone under construction, outside the scene until attached.</summary>
        internal GameObject(string name, Type transformType, bool register)
        {
            this.name = name;
            m_Transform = (Transform)Component.Create(transformType, this);
            m_Components.Add(m_Transform);
            Engine.Created(this);
            if (register)
            {
                Engine.AddRoot(this);
            }
        }

        public Transform transform
        {
            get { return m_Transform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public string tag
        {
            get { return m_Tag; }
            // Any string is stored, unlike Unity, which throws when the tag is not defined in the
            // Tag Manager.
            set { m_Tag = value; }
        }

        public int layer
        {
            get { return m_Layer; }
            // Any int is stored, unlike Unity, which logs an error for a layer outside 0 to 31.
            set { m_Layer = value; }
        }

        public bool CompareTag(string tag)
        {
            // A plain string comparison: a tag that is not defined gives false with no message,
            // unlike Unity, which logs an error for it.
            return m_Tag == tag;
        }

        public bool activeSelf
        {
            get { return m_ActiveSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (!m_ActiveSelf || !IsAlive)
                {
                    return false;
                }
                Transform p = m_Transform.m_Parent;
                return p != null ? p.m_GameObject.activeInHierarchy : m_IsRoot;
            }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value)
            {
                return;
            }
            bool was = activeInHierarchy;
            m_ActiveSelf = value;
            if (was != activeInHierarchy)
            {
                Engine.RefreshActivation(this);
            }
        }

        // ---------------------------------------------------------------- components

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                if (componentType == typeof(RectTransform) && !(m_Transform is RectTransform))
                {
                    ReplaceTransform((RectTransform)Component.Create(typeof(RectTransform), this));
                    return m_Transform;
                }
                return null;
            }
            Component c = Component.Create(componentType, this);
            m_Components.Add(c);
            if (c is Behaviour b && activeInHierarchy && !Engine.IsLoading)
            {
                b.EngineActivate();
            }
            return c;
        }

        private void ReplaceTransform(RectTransform rt)
        {
            Transform old = m_Transform;
            rt.TakeOver(old);
            m_Components[m_Components.IndexOf(old)] = rt;
            m_Transform = rt;
            old.m_Destroyed = true;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_Components)
            {
                if (c is T t && c.IsAlive)
                {
                    return t;
                }
            }
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_Components)
            {
                if (type.IsInstanceOfType(c) && c.IsAlive)
                {
                    return c;
                }
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> result = new List<T>();
            foreach (Component c in m_Components)
            {
                if (c is T t && c.IsAlive)
                {
                    result.Add(t);
                }
            }
            return result.ToArray();
        }

        /// <summary>Self first, then children depth first; active objects only unless includeInactive.</summary>
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> result = new List<T>();
            CollectInChildren(this, includeInactive, result);
            return result.ToArray();
        }

        private static void CollectInChildren<T>(GameObject go, bool includeInactive, List<T> result)
        {
            if (!go.IsAlive || (!includeInactive && !go.activeInHierarchy))
            {
                return;
            }
            foreach (Component c in go.m_Components)
            {
                if (c is T t && c.IsAlive)
                {
                    result.Add(t);
                }
            }
            foreach (Transform child in go.m_Transform.m_Children)
            {
                CollectInChildren(child.m_GameObject, includeInactive, result);
            }
        }

        /// <summary>Self, then the parents; active objects only (Unity 5).</summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = m_Transform; t != null; t = t.m_Parent)
            {
                if (t.m_GameObject.activeInHierarchy)
                {
                    T found = t.m_GameObject.GetComponent<T>();
                    if (found != null)
                    {
                        return found;
                    }
                }
            }
            return default(T);
        }

        // ---------------------------------------------------------------- Find

        /// <summary>An active object by name, or by path "a/b" (a leading "/" anchors at a root).</summary>
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }
            bool anchored = name.StartsWith("/", StringComparison.Ordinal);
            string[] parts = name.Trim('/').Split('/');
            foreach (GameObject go in Engine.ActiveObjects())
            {
                if (MatchesPath(go, parts, anchored))
                {
                    return go;
                }
            }
            return null;
        }

        private static bool MatchesPath(GameObject go, string[] parts, bool anchored)
        {
            Transform t = go.m_Transform;
            for (int i = parts.Length - 1; i >= 0; i--)
            {
                if (t == null || t.m_GameObject.name != parts[i])
                {
                    return false;
                }
                t = t.m_Parent;
            }
            return !anchored || t == null;
        }
    }
}
