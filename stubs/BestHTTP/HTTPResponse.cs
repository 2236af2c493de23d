// Stand-in for BestHTTP.HTTPResponse (BestHTTP plugin): the status and body of a finished request.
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
    }
}
