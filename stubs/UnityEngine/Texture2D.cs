// Stand-in for UnityEngine.Texture2D (Unity engine): a blank image of a size; EncodeToPNG writes a real PNG of it.
namespace UnityEngine
{
    public class Texture2D : Texture
    {
        private TextureFormat m_Format;

        public Texture2D(int width, int height)
            : this(width, height, TextureFormat.RGBA32, true)
        {
        }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            m_Width = width;
            m_Height = height;
            m_Format = format;
        }

        public TextureFormat format
        {
            get { return m_Format; }
        }

        /// <summary>Takes the size of a PNG; true if the data is one. Other data leaves the texture as it was.</summary>
        public bool LoadImage(byte[] data)
        {
            int w;
            int h;
            bool alpha;
            if (!PngFile.TryReadHeader(data, out w, out h, out alpha))
            {
                return false;
            }
            m_Width = w;
            m_Height = h;
            m_Format = alpha ? TextureFormat.RGBA32 : TextureFormat.RGB24;
            return true;
        }

        /// <summary>A PNG of this texture's size (at least 1x1), fully transparent (or black without alpha).</summary>
        public byte[] EncodeToPNG()
        {
            return PngFile.EncodeBlank(m_Width, m_Height, m_Format != TextureFormat.RGB24);
        }

        public void ReadPixels(Rect source, int destX, int destY)
        {
        }

        public void Apply()
        {
        }
    }
}
