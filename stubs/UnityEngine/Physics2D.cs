// Stand-in for the Unity engine's 2D physics queries: Physics2D.RaycastAll, Collider2D, PolygonCollider2D, RaycastHit2D.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
    }

    public class PolygonCollider2D : Collider2D
    {
        [SerializeField] private Vector2[] m_Points = new Vector2[0];

        /// <summary>The outline in the object's local space.</summary>
        public Vector2[] points
        {
            get { return m_Points; }
            set { m_Points = value ?? new Vector2[0]; }
        }
    }

    public struct RaycastHit2D
    {
        private Collider2D m_Collider;
        private Vector2 m_Point;
        private float m_Distance;
        private float m_Fraction;

        internal RaycastHit2D(Collider2D collider, Vector2 point, float distance, float fraction)
        {
            m_Collider = collider;
            m_Point = point;
            m_Distance = distance;
            m_Fraction = fraction;
        }

        public Collider2D collider { get { return m_Collider; } }
        public Transform transform { get { return m_Collider != null ? m_Collider.transform : null; } }
        public Vector2 point { get { return m_Point; } }
        public float distance { get { return m_Distance; } }
        public float fraction { get { return m_Fraction; } }
    }

    public static class Physics2D
    {
        /// <summary>
        /// Every enabled PolygonCollider2D of an active object whose outline the segment crosses (or starts inside),
        /// nearest first. layerMask -1 = all layers, else bit (1 &lt;&lt; layer).
        /// </summary>
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            List<RaycastHit2D> hits = new List<RaycastHit2D>();
            Vector2 dir = direction.normalized;
            if (dir.sqrMagnitude == 0)
            {
                return hits.ToArray();
            }
            if (float.IsInfinity(distance) || distance > 1e6f)
            {
                distance = 1e6f;
            }
            Vector2 end = origin + dir * distance;
            foreach (PolygonCollider2D col in Object.FindObjectsOfType<PolygonCollider2D>())
            {
                if (!col.enabled || (layerMask != -1 && (layerMask & (1 << col.gameObject.layer)) == 0))
                {
                    continue;
                }
                Vector2[] local = col.points;
                if (local.Length < 3)
                {
                    continue;
                }
                Vector2[] poly = new Vector2[local.Length];
                for (int i = 0; i < local.Length; i++)
                {
                    poly[i] = col.transform.TransformPoint(local[i]);
                }
                float t = EntryFraction(origin, end, poly);
                if (t >= 0)
                {
                    hits.Add(new RaycastHit2D(col, origin + (end - origin) * t, t * distance, t));
                }
            }
            hits.Sort((a, b) => a.fraction.CompareTo(b.fraction));
            return hits.ToArray();
        }

        /// <summary>0 if a is inside the polygon, else the first crossing along a-b in [0, 1], or -1.</summary>
        private static float EntryFraction(Vector2 a, Vector2 b, Vector2[] poly)
        {
            if (Inside(a, poly))
            {
                return 0f;
            }
            float best = -1f;
            Vector2 r = b - a;
            for (int i = 0; i < poly.Length; i++)
            {
                Vector2 p = poly[i];
                Vector2 s = poly[(i + 1) % poly.Length] - p;
                float denom = r.x * s.y - r.y * s.x;
                if (Math.Abs(denom) < 1e-12f)
                {
                    continue;
                }
                Vector2 ap = p - a;
                float t = (ap.x * s.y - ap.y * s.x) / denom;
                float u = (ap.x * r.y - ap.y * r.x) / denom;
                if (t >= 0 && t <= 1 && u >= 0 && u <= 1 && (best < 0 || t < best))
                {
                    best = t;
                }
            }
            return best;
        }

        private static bool Inside(Vector2 pt, Vector2[] poly)
        {
            bool inside = false;
            for (int i = 0, j = poly.Length - 1; i < poly.Length; j = i++)
            {
                if ((poly[i].y > pt.y) != (poly[j].y > pt.y)
                    && pt.x < (poly[j].x - poly[i].x) * (pt.y - poly[i].y) / (poly[j].y - poly[i].y) + poly[i].x)
                {
                    inside = !inside;
                }
            }
            return inside;
        }
    }
}
