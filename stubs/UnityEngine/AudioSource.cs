// Stand-in for UnityEngine.AudioSource (Unity engine): plays silently for its clip's length (until Stop when looping).
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        [SerializeField]
        private AudioClip m_Clip;

        [SerializeField]
        private float m_Volume = 1f;

        [SerializeField]
        private bool m_Loop;

        private bool m_Playing;
        private float m_PlayTime;

        public AudioClip clip
        {
            get { return m_Clip; }
            set { m_Clip = value; }
        }

        public float volume
        {
            get { return m_Volume; }
            set { m_Volume = Mathf.Clamp01(value); }
        }

        public bool loop
        {
            get { return m_Loop; }
            set { m_Loop = value; }
        }

        public bool isPlaying
        {
            get { return m_Playing; }
        }

        /// <summary>Starts from the beginning. Without a clip nothing plays (as in Unity).</summary>
        public void Play()
        {
            m_PlayTime = 0f;
            m_Playing = m_Clip;
        }

        public void Stop()
        {
            m_Playing = false;
            m_PlayTime = 0f;
        }

        // Audio ignores timeScale.
        internal override void OnEngineTick(float scaledDt, float unscaledDt)
        {
            if (!m_Playing || m_Loop)
            {
                return;
            }
            m_PlayTime += unscaledDt;
            if (!m_Clip || m_PlayTime >= m_Clip.length)
            {
                m_Playing = false;
            }
        }
    }
}
