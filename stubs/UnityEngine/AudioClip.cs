// Stand-in for UnityEngine.AudioClip (Unity engine): a sound of a length; there are no samples.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        private float m_Length;

        public float length
        {
            get { return m_Length; }
        }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            AudioClip clip = new AudioClip();
            clip.name = name;
            clip.m_Length = frequency > 0 ? (float)lengthSamples / frequency : 0f;
            return clip;
        }
    }
}
