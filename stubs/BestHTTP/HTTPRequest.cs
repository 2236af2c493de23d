// Stand-in for BestHTTP.HTTPRequest (BestHTTP plugin): a real request with HttpClient, finished when sent; the callback
// runs in the next frame.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using UnityEngine;

namespace BestHTTP
{
    public class HTTPRequest
    {
        // Finished requests wait here until the engine's next frame hands them to their callbacks.
        private static readonly ConcurrentQueue<HTTPRequest> s_Finished = new ConcurrentQueue<HTTPRequest>();

        private readonly List<KeyValuePair<string, string>> m_Headers = new List<KeyValuePair<string, string>>();
        // The scene the request was sent from; its answer is dropped if Engine.Reset ended that scene.
        private int m_SceneGeneration;

        public HTTPRequest(Uri uri, HTTPMethods methodType, OnRequestFinishedDelegate callback)
        {
            Uri = uri;
            MethodType = methodType;
            Callback = callback;
        }

        public Uri Uri { get; private set; }

        public HTTPMethods MethodType { get; private set; }

        public OnRequestFinishedDelegate Callback { get; set; }

        public byte[] RawData { get; set; }

        /// <summary>Set when the request has finished; null if it failed.</summary>
        public HTTPResponse Response { get; private set; }

        /// <summary>Why the request failed (Response null), if it did.</summary>
        public Exception Exception { get; private set; }

        public void AddHeader(string name, string value)
        {
            m_Headers.Add(new KeyValuePair<string, string>(name, value));
        }

        /// <summary>Makes the request; the callback is called from the engine's next frame.</summary>
        public HTTPRequest Send()
        {
            // Subscribe again on every send: Engine.Reset drops all FrameTick handlers.
            Engine.FrameTick -= DeliverFinished;
            Engine.FrameTick += DeliverFinished;
            m_SceneGeneration = Engine.s_Generation;
            Run().GetAwaiter().GetResult();
            return this;
        }

        private async Task Run()
        {
            try
            {
                string error;
                Uri uri = HostMap.Map(Uri, out error);
                if (uri == null)
                {
                    throw new HttpRequestException(error);
                }
                using (HttpRequestMessage message = new HttpRequestMessage(new HttpMethod(MethodType.ToString().ToUpperInvariant()), uri))
                {
                    if (RawData != null)
                    {
                        message.Content = new ByteArrayContent(RawData);
                    }
                    foreach (KeyValuePair<string, string> header in m_Headers)
                    {
                        if (!message.Headers.TryAddWithoutValidation(header.Key, header.Value) && message.Content != null)
                        {
                            message.Content.Headers.Remove(header.Key);
                            message.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
                        }
                    }
                    using (HttpResponseMessage response = await HostMap.Client.SendAsync(message).ConfigureAwait(false))
                    {
                        byte[] data = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                        Response = new HTTPResponse((int)response.StatusCode, data);
                    }
                }
            }
            catch (Exception e)
            {
                Exception = e;
                Response = null;
            }
            s_Finished.Enqueue(this);
        }

        private static void DeliverFinished(float scaledDt, float unscaledDt)
        {
            HTTPRequest request;
            while (s_Finished.TryDequeue(out request))
            {
                if (request.Callback == null || request.m_SceneGeneration != Engine.s_Generation)
                {
                    continue;
                }
                try
                {
                    request.Callback(request, request.Response);
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine("BestHTTP: callback for " + request.Uri + " failed: " + e);
                }
            }
        }
    }
}
