// Stand-in for UnityEngine.Renderer (Unity engine): a material of its own and world bounds; nothing is drawn.
namespace UnityEngine
{
    public class Renderer : Component
    {
        private Material m_Material;

        /// <summary>This renderer's own material, made on first use (as Unity instantiates it).</summary>
        public Material material
        {
            get
            {
                if ((object)m_Material == null)
                {
                    m_Material = new Material();
                }
                return m_Material;
            }
            set { m_Material = value; }
        }

        /// <summary>The local bounds scaled by the transform's world scale, placed at its position.</summary>
        public Bounds bounds
        {
            get
            {
                Bounds local = localBounds;
                Vector3 scale = transform.lossyScale;
                Vector3 size = new Vector3(System.Math.Abs(local.size.x * scale.x), System.Math.Abs(local.size.y * scale.y),
                    System.Math.Abs(local.size.z * scale.z));
                Vector3 offset = new Vector3(local.center.x * scale.x, local.center.y * scale.y, local.center.z * scale.z);
                return new Bounds(transform.position + offset, size);
            }
        }

        internal virtual Bounds localBounds
        {
            get { return new Bounds(Vector3.zero, Vector3.zero); }
        }
    }
}
