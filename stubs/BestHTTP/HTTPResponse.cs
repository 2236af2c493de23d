// Stand-in for BestHTTP.HTTPResponse (BestHTTP plugin): the status and body of a finished request.
using System.Text;

namespace BestHTTP
{
    public class HTTPResponse
    {
        internal HTTPResponse(int statusCode, byte[] data)
        {
            StatusCode = statusCode;
            Data = data ?? new byte[0];
        }

        public int StatusCode { get; private set; }

        public byte[] Data { get; private set; }

        public string DataAsText
        {
            get { return Encoding.UTF8.GetString(Data); }
        }
    }
}
