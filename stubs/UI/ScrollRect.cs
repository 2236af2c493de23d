// Stand-in for UnityEngine.UI.ScrollRect (Unity UI): holds its content and scrollbar; never scrolls, so velocity stays zero.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour
    {
        [SerializeField] private RectTransform m_Content;
        [SerializeField] private Scrollbar m_VerticalScrollbar;

        public RectTransform content
        {
            get { return m_Content; }
            set { m_Content = value; }
        }

        public Scrollbar verticalScrollbar
        {
            get { return m_VerticalScrollbar; }
            set { m_VerticalScrollbar = value; }
        }

        // Drag inertia; nothing drags here.
        public Vector2 velocity
        {
            get { return Vector2.zero; }
        }
    }
}
