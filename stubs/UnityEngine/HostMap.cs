// Part of the stand-ins for WWW and BestHTTP: maps the game's *.example hosts to HOTPOT_SERVER, and one shared HttpClient.
using System;
using System.Net.Http;

namespace UnityEngine
{
    internal static class HostMap
    {
        internal static readonly HttpClient Client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

        /// <summary>
        /// A URL whose host ends in ".example" goes to HOTPOT_SERVER (path and query kept); without that
        /// setting (read at Engine.Reset) it fails as offline (null, with error set). Other URLs are left as they are.
        /// </summary>
        public static Uri Map(Uri uri, out string error)
        {
            error = null;
            if (!uri.IsAbsoluteUri || !uri.Host.EndsWith(".example", StringComparison.OrdinalIgnoreCase))
            {
                return uri;
            }
            string server = Settings.Server;
            Uri serverUri;
            if (string.IsNullOrEmpty(server) || !Uri.TryCreate(server, UriKind.Absolute, out serverUri))
            {
                error = "Cannot resolve destination host: " + uri.Host;
                return null;
            }
            string basePath = serverUri.AbsolutePath.TrimEnd('/');
            return new Uri(serverUri.GetLeftPart(UriPartial.Authority) + basePath + uri.PathAndQuery);
        }
    }
}
