// Stand-in for UnityEngine.WWW (Unity engine): a real HTTP GET with HttpClient, finished when made, so a typed session
// gets the same answers however fast its frames run; yield it in a coroutine as usual.
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction
    {
        private readonly string m_Url;
        private byte[] m_Bytes = new byte[0];
        private string m_Error;
        private volatile bool m_Done;

        /// <summary>Downloads at once; isDone is true when it has finished or failed.</summary>
        public WWW(string url)
        {
            m_Url = url;
            Download(url).GetAwaiter().GetResult();
        }

        public string url
        {
            get { return m_Url; }
        }

        public bool isDone
        {
            get { return m_Done; }
        }

        /// <summary>Null on success, else the failure ("404 Not Found", "Cannot resolve destination host", ...).</summary>
        public string error
        {
            get { return m_Done ? m_Error : null; }
        }

        public byte[] bytes
        {
            get { return m_Done ? m_Bytes : new byte[0]; }
        }

        /// <summary>The body as UTF-8 ("" until done or when there is none).</summary>
        public string text
        {
            get { return Encoding.UTF8.GetString(bytes); }
        }

        /// <summary>A new texture of the downloaded image's size (8x8 when the body is not a PNG).</summary>
        public Texture2D texture
        {
            get
            {
                Texture2D texture = new Texture2D(8, 8);
                texture.LoadImage(bytes);
                return texture;
            }
        }

        public override bool keepWaiting
        {
            get { return !m_Done; }
        }

        private async Task Download(string url)
        {
            try
            {
                string error;
                Uri uri = HostMap.Map(new Uri(url), out error);
                if (uri == null)
                {
                    m_Error = error;
                    return;
                }
                using (HttpResponseMessage response = await HostMap.Client.GetAsync(uri).ConfigureAwait(false))
                {
                    m_Bytes = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    if (!response.IsSuccessStatusCode)
                    {
                        m_Error = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
            }
            catch (Exception e)
            {
                m_Error = e.Message;
            }
            finally
            {
                m_Done = true;
            }
        }
    }
}
