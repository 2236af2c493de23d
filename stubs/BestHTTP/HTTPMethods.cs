// Stand-in for BestHTTP.HTTPMethods (BestHTTP plugin): the request methods.
namespace BestHTTP
{
    public enum HTTPMethods : byte
    {
        Get,
        Head,
        Post,
        Put,
        Delete,
        Patch,
        Merge,
        Options
    }
}
