// Stand-in for UnityEngine.AnimatorStateInfo (Unity engine): the state an Animator is in.
namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        private string m_Name;
        private float m_Length;
        private float m_Time;

        internal AnimatorStateInfo(string name, float length, float time)
        {
            m_Name = name;
            m_Length = length;
            m_Time = time;
        }

        public float length
        {
            get { return m_Length; }
        }

        /// <summary>Play time in lengths of the state (1 = the end of one pass).</summary>
        public float normalizedTime
        {
            get { return m_Length > 0 ? m_Time / m_Length : 1f; }
        }

        public bool IsName(string name)
        {
            return m_Name != null && m_Name == name;
        }
    }
}
