// Stand-in for UnityEngine.SpriteRenderer (Unity engine): a sprite and a tint; bounds follow the sprite's size.
namespace UnityEngine
{
    public class SpriteRenderer : Renderer
    {
        [SerializeField]
        private Sprite m_Sprite;

        [SerializeField]
        private Color m_Color = Color.white;

        public Sprite sprite
        {
            get { return m_Sprite; }
            set { m_Sprite = value; }
        }

        public Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }

        internal override Bounds localBounds
        {
            get { return m_Sprite ? m_Sprite.bounds : base.localBounds; }
        }
    }
}
