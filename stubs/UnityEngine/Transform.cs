// Stand-in for the Unity engine's Transform and RectTransform: 2D hierarchy (rotation about z only), child order, Find.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Keeps a tree of transforms. Local position, angle and scale are composed up the parent chain
    /// to give world values. Parenting, sibling order and Find edit the child lists directly, and
    /// Engine holds the roots. Unlike Unity, which rotates in three dimensions, only the z angle
    /// ever turns a point here; x and y angles are stored by localEulerAngles but ignored.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        internal Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();
        private Vector3 m_LocalPosition;
        private Vector3 m_LocalEuler;
        private Vector3 m_LocalScale = Vector3.one;

        // ---------------------------------------------------------------- local values

        public Vector3 localPosition
        {
            get { return m_LocalPosition; }
            set { m_LocalPosition = value; }
        }

        /// <summary>Each angle in [0, 360).</summary>
        public Vector3 localEulerAngles
        {
            get { return m_LocalEuler; }
            set { m_LocalEuler = new Vector3(Norm(value.x), Norm(value.y), Norm(value.z)); }
        }

        public Vector3 localScale
        {
            get { return m_LocalScale; }
            set { m_LocalScale = value; }
        }

        public Quaternion localRotation
        {
            // The getter builds a rotation from z alone and the setter keeps only z and drops x
            // and y, whereas Unity's localRotation holds any 3D rotation.
            get { return Quaternion.Euler(0, 0, m_LocalEuler.z); }
            set { m_LocalEuler = new Vector3(0, 0, Norm(value.eulerAngles.z)); }
        }

        private static float Norm(float angle)
        {
            float r = Mathf.Repeat(angle, 360f);
            return r >= 360f ? 0f : r;
        }

        // ---------------------------------------------------------------- world values

        private float WorldAngle()
        {
            float a = 0;
            for (Transform t = this; t != null; t = t.m_Parent)
            {
                a += t.m_LocalEuler.z;
            }
            return a;
        }

        public Vector3 position
        {
            get { return m_Parent != null ? m_Parent.TransformPoint(m_LocalPosition) : m_LocalPosition; }
            set { m_LocalPosition = m_Parent != null ? m_Parent.InverseTransformPoint(value) : value; }
        }

        public Vector3 eulerAngles
        {
            get { return new Vector3(0, 0, Norm(WorldAngle())); }
            set { m_LocalEuler = new Vector3(0, 0, Norm(value.z - (m_Parent != null ? m_Parent.WorldAngle() : 0f))); }
        }

        public Quaternion rotation
        {
            get { return Quaternion.Euler(0, 0, WorldAngle()); }
            set { eulerAngles = value.eulerAngles; }
        }

        public Vector3 lossyScale
        {
            get { return m_Parent != null ? Vector3.Scale(m_Parent.lossyScale, m_LocalScale) : m_LocalScale; }
        }

        /// <summary>Local point to world: parent chain of translate * rotateZ * scale.</summary>
        public Vector3 TransformPoint(Vector3 p)
        {
            for (Transform t = this; t != null; t = t.m_Parent)
            {
                p = t.LocalToParent(p);
            }
            return p;
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            if (m_Parent != null)
            {
                p = m_Parent.InverseTransformPoint(p);
            }
            return ParentToLocal(p);
        }

        private Vector3 LocalToParent(Vector3 p)
        {
            double rad = m_LocalEuler.z * Mathf.Deg2Rad;
            double c = Math.Cos(rad);
            double s = Math.Sin(rad);
            double x = p.x * m_LocalScale.x;
            double y = p.y * m_LocalScale.y;
            return new Vector3((float)(c * x - s * y + m_LocalPosition.x), (float)(s * x + c * y + m_LocalPosition.y),
                p.z * m_LocalScale.z + m_LocalPosition.z);
        }

        private Vector3 ParentToLocal(Vector3 p)
        {
            double rad = m_LocalEuler.z * Mathf.Deg2Rad;
            double c = Math.Cos(rad);
            double s = Math.Sin(rad);
            double dx = p.x - m_LocalPosition.x;
            double dy = p.y - m_LocalPosition.y;
            double x = c * dx + s * dy;
            double y = -s * dx + c * dy;
            return new Vector3(Div(x, m_LocalScale.x), Div(y, m_LocalScale.y), Div(p.z - m_LocalPosition.z, m_LocalScale.z));
        }

        private static float Div(double a, float b)
        {
            return b == 0 ? 0f : (float)(a / b);
        }

        // ---------------------------------------------------------------- hierarchy

        public Transform parent
        {
            get { return m_Parent; }
            set { SetParent(value); }
        }

        public void SetParent(Transform parent)
        {
            SetParent(parent, true);
        }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (parent == m_Parent || !IsAlive)
            {
                return;
            }
            for (Transform t = parent; t != null; t = t.m_Parent)
            {
                if (t == this)
                {
                    Debug.LogError("SetParent: a transform cannot be its own ancestor.");
                    return;
                }
            }
            GameObject go = m_GameObject;
            bool wasActive = go.activeInHierarchy;
            Vector3 worldPos = position;
            float worldAngle = WorldAngle();
            Vector3 worldScale = lossyScale;
            Detach();
            if (parent != null)
            {
                AttachTo(parent);
            }
            else
            {
                Engine.AddRoot(go);
            }
            if (worldPositionStays)
            {
                Vector3 parentScale = parent != null ? parent.lossyScale : Vector3.one;
                m_LocalScale = new Vector3(Div(worldScale.x, parentScale.x), Div(worldScale.y, parentScale.y), Div(worldScale.z, parentScale.z));
                m_LocalEuler = new Vector3(0, 0, Norm(worldAngle - (parent != null ? parent.WorldAngle() : 0f)));
                position = worldPos;
            }
            if (wasActive != go.activeInHierarchy)
            {
                Engine.RefreshActivation(go);
            }
        }

        /// <summary>Appends to parent's children without touching local values or sending messages.</summary>
        internal void AttachTo(Transform parent)
        {
            m_Parent = parent;
            parent.m_Children.Add(this);
        }

        internal void Detach()
        {
            if (m_Parent != null)
            {
                m_Parent.m_Children.Remove(this);
                m_Parent = null;
            }
            else
            {
                Engine.RemoveRoot(m_GameObject);
            }
        }

        internal void CopyLocalFrom(Transform other)
        {
            m_LocalPosition = other.m_LocalPosition;
            m_LocalEuler = other.m_LocalEuler;
            m_LocalScale = other.m_LocalScale;
        }

        /// <summary>Takes the place of another transform (AddComponent&lt;RectTransform&gt;).</summary>
        internal void TakeOver(Transform old)
        {
            CopyLocalFrom(old);
            m_Parent = old.m_Parent;
            if (m_Parent != null)
            {
                m_Parent.m_Children[m_Parent.m_Children.IndexOf(old)] = this;
            }
            m_Children.AddRange(old.m_Children);
            foreach (Transform child in m_Children)
            {
                child.m_Parent = this;
            }
            old.m_Children.Clear();
            old.m_Parent = null;
        }

        public int childCount
        {
            get { return m_Children.Count; }
        }

        public Transform GetChild(int index)
        {
            if (index < 0 || index >= m_Children.Count)
            {
                throw new UnityException("Transform child out of bounds");
            }
            return m_Children[index];
        }

        public int GetSiblingIndex()
        {
            return m_Parent != null ? m_Parent.m_Children.IndexOf(this) : Engine.RootIndex(m_GameObject);
        }

        public void SetSiblingIndex(int index)
        {
            if (m_Parent == null)
            {
                Engine.SetRootIndex(m_GameObject, index);
                return;
            }
            List<Transform> list = m_Parent.m_Children;
            list.Remove(this);
            list.Insert(Mathf.Clamp(index, 0, list.Count), this);
        }

        /// <summary>A direct child by name (inactive ones too), or a path "a/b".</summary>
        public Transform Find(string name)
        {
            Transform current = this;
            foreach (string part in name.Split('/'))
            {
                Transform next = null;
                foreach (Transform child in current.m_Children)
                {
                    if (child.m_GameObject.name == part)
                    {
                        next = child;
                        break;
                    }
                }
                if (next == null)
                {
                    return null;
                }
                current = next;
            }
            return current;
        }

        [Obsolete("FindChild has been deprecated. Use Transform.Find instead")]
        public Transform FindChild(string name)
        {
            return Find(name);
        }

        public IEnumerator GetEnumerator()
        {
            return new List<Transform>(m_Children).GetEnumerator();
        }
    }

    public class RectTransform : Transform
    {
        public enum Axis
        {
            Horizontal = 0,
            Vertical = 1
        }

        [SerializeField] private Vector2 m_SizeDelta = new Vector2(100, 100);
        [SerializeField] private Vector2 m_Pivot = new Vector2(0.5f, 0.5f);

        public Vector2 sizeDelta
        {
            get { return m_SizeDelta; }
            set { m_SizeDelta = value; }
        }

        public Vector2 pivot
        {
            get { return m_Pivot; }
            set { m_Pivot = value; }
        }

        public Rect rect
        {
            // Built only from sizeDelta and pivot, so it matches Unity only when the anchors
            // coincide; in Unity the rect also depends on the anchors and the parent's size.
            get { return new Rect(-m_Pivot.x * m_SizeDelta.x, -m_Pivot.y * m_SizeDelta.y, m_SizeDelta.x, m_SizeDelta.y); }
        }

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            if (axis == Axis.Horizontal)
            {
                // Writes the size straight into sizeDelta; Unity measures the size against the
                // current anchors, so the two agree only for anchors that coincide.
                m_SizeDelta.x = size;
            }
            else
            {
                m_SizeDelta.y = size;
            }
        }
    }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message)
        {
        }
    }
}
