// Stand-in for BestHTTP.OnRequestFinishedDelegate (BestHTTP plugin): called on the main thread when a request ends.
namespace BestHTTP
{
    /// <summary>response is null when the request failed (no connection, unknown host, timeout).</summary>
    public delegate void OnRequestFinishedDelegate(HTTPRequest originalRequest, HTTPResponse response);
}
