// Stand-in for UnityEngine.ParticleSystem (Unity engine): only its duration; no particles are made.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        [SerializeField]
        private float m_Duration = 5f;

        /// <summary>The Unity 5.x read-only property; set it through main.duration.</summary>
        public float duration
        {
            get { return m_Duration; }
        }

        public MainModule main
        {
            get { return new MainModule(this); }
        }

        public struct MainModule
        {
            private readonly ParticleSystem m_System;

            internal MainModule(ParticleSystem system)
            {
                m_System = system;
            }

            public float duration
            {
                get { return m_System.m_Duration; }
                set { m_System.m_Duration = value; }
            }
        }
    }
}
