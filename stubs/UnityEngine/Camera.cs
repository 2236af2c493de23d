// Stand-in for UnityEngine.Camera (Unity engine): found as Camera.main; Render draws nothing.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        [SerializeField]
        private RenderTexture m_TargetTexture;

        /// <summary>The enabled camera on an active object tagged "MainCamera", else the first camera found.</summary>
        public static Camera main
        {
            get
            {
                Camera[] cameras = FindObjectsOfType<Camera>();
                foreach (Camera camera in cameras)
                {
                    if (camera.enabled && camera.gameObject.CompareTag("MainCamera"))
                    {
                        return camera;
                    }
                }
                return cameras.Length > 0 ? cameras[0] : null;
            }
        }

        public RenderTexture targetTexture
        {
            get { return m_TargetTexture; }
            set { m_TargetTexture = value; }
        }

        public void Render()
        {
        }
    }
}
