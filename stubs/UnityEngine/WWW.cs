// Stand-in for UnityEngine.WWW (Unity engine): a real HTTP request (HttpClient) that starts at once
// and completes on the main thread; isDone makes it a yield instruction. Transport errors read as
// Unity's do ("Failed to connect to ...", "Couldn't resolve host ..."), an HTTP error as
// "500 Internal Server Error".
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        private static int inFlight;

        /// <summary>Requests not yet answered; the host lets them finish before it ends.</summary>
        public static int InFlight { get { return inFlight; } }

        private byte[] body = new byte[0];
        private Action<WWW> onDone;

        public string url { get; private set; }
        public bool isDone { get; private set; }
        public string error { get; private set; }
        public Dictionary<string, string> responseHeaders { get; private set; }
        public byte[] bytes { get { return body; } }
        public string text { get { return Encoding.UTF8.GetString(body); } }

        public WWW(string url) : this(url, null, null) { }

        public WWW(string url, byte[] postData) : this(url, postData, null) { }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers) : this(url, postData, headers, null) { }

        /// <summary>The stand-in's own form for ObservableWWW: onDone runs on the main thread.</summary>
        public WWW(string url, byte[] postData, Dictionary<string, string> headers, Action<WWW> onDone)
        {
            this.url = url;
            this.onDone = onDone;
            responseHeaders = new Dictionary<string, string>();
            HttpRequestMessage request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
            string contentType = null;
            if (headers != null)
                foreach (KeyValuePair<string, string> h in headers)
                {
                    if (h.Key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase)) contentType = h.Value;
                    else request.Headers.TryAddWithoutValidation(h.Key, h.Value ?? "");
                }
            if (postData != null)
            {
                request.Content = new ByteArrayContent(postData);
                request.Content.Headers.TryAddWithoutValidation("Content-Type", contentType ?? "application/x-www-form-urlencoded");
            }
            Interlocked.Increment(ref inFlight);
            client.SendAsync(request).ContinueWith(t =>
            {
                string err = null;
                byte[] data = new byte[0];
                if (t.IsFaulted) err = TransportError(t.Exception.GetBaseException(), request.RequestUri);
                else if (t.IsCanceled) err = "Request timeout";
                else
                {
                    HttpResponseMessage response = t.Result;
                    data = response.Content.ReadAsByteArrayAsync().Result;
                    foreach (KeyValuePair<string, IEnumerable<string>> h in response.Headers) responseHeaders[h.Key.ToUpperInvariant()] = string.Join(",", h.Value);
                    if (!response.IsSuccessStatusCode) err = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
                Interlocked.Decrement(ref inFlight);
                EngineLoop.Post(() => Complete(data, err));
            });
        }

        private void Complete(byte[] data, string err)
        {
            body = data;
            error = err;
            isDone = true;
            if (onDone != null) onDone(this);
        }

        private static string TransportError(Exception e, Uri uri)
        {
            SocketException socket = e as SocketException ?? e.InnerException as SocketException;
            if (socket != null && socket.SocketErrorCode == SocketError.ConnectionRefused)
                return "Failed to connect to " + uri.Host + " port " + uri.Port + ": Connection refused";
            if (socket != null && (socket.SocketErrorCode == SocketError.HostNotFound || socket.SocketErrorCode == SocketError.TryAgain || socket.SocketErrorCode == SocketError.NoData))
                return "Couldn't resolve host '" + uri.Host + "'";
            return e.Message;
        }

        public void Dispose() { }
    }
}
