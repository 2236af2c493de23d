// Stand-in for UnityEngine.UI.Graphic and MaskableGraphic (Unity UI): hold a color and a cross-fade alpha; nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField] protected Color m_Color = Color.white;

        // Stands for the canvas renderer's alpha that CrossFadeAlpha drives; runtime state, not cloned.
        private float m_CrossFadeAlpha = 1f;

        public virtual Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }

        // The fade is not animated: the target alpha is held at once.
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            m_CrossFadeAlpha = alpha;
        }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }
}
