// Stand-in for the Unity engine's UnityWebRequest (with its async operation, download handlers and
// UnityWebRequestTexture): a real HTTP request; the operation completes during the frame after the
// response has arrived. An unreachable host gives a network error; a status of 400 or more, an HTTP error.
// Disposing a request drops its download handler.
using System;
using System.Web;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        private readonly string _method;
        private readonly string _url;

        public UnityWebRequest(string url, string method)
        {
            _url = url;
            _method = method;
        }

        // In seconds; 0 waits without end.
        public int timeout { get; set; }

        public DownloadHandler downloadHandler { get; set; }

        public long responseCode { get; private set; }

        public string error { get; private set; }

        public bool isNetworkError { get; private set; }

        public bool isHttpError { get { return responseCode >= 400; } }

        public static UnityWebRequest Get(string uri)
        {
            return new UnityWebRequest(uri, "GET") { downloadHandler = new DownloadHandlerBuffer() };
        }

        /// <summary>
        /// Unity refuses to send a request that was already sent, with an
        /// InvalidOperationException; this stub has no such check, so each call starts another HTTP
        /// request that overwrites responseCode, isNetworkError and downloadHandler's data when it
        /// arrives. error is only ever set, never cleared, so a later success keeps an earlier
        /// failure's message.
        /// </summary>
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            var operation = new UnityWebRequestAsyncOperation(this);
            HttpTransport.Start(_method, _url, null, null, timeout, result =>
            {
                responseCode = result.code;
                isNetworkError = result.networkError != null;
                if (isNetworkError) error = result.networkError;
                else if (result.isHttpError) error = "HTTP/1.1 " + result.code + " " + result.reason;
                if (downloadHandler != null) downloadHandler.Receive(result.data);
                operation.Finish();
            });
            return operation;
        }

        public void Dispose() { downloadHandler = null; }

        public static string EscapeURL(string s) { return HttpUtility.UrlEncode(s); }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal UnityWebRequestAsyncOperation(UnityWebRequest webRequest) { this.webRequest = webRequest; }

        public UnityWebRequest webRequest { get; private set; }

        internal void Finish() { Complete(); }
    }

    public class DownloadHandler
    {
        private byte[] _data;

        public byte[] data { get { return _data; } }

        internal virtual void Receive(byte[] received) { _data = received; }
    }

    public sealed class DownloadHandlerBuffer : DownloadHandler
    {
    }

    public sealed class DownloadHandlerTexture : DownloadHandler
    {
        private Texture2D _texture;

        internal override void Receive(byte[] received)
        {
            base.Receive(received);
            _texture = new Texture2D(2, 2);
            _texture.LoadImage(received);
        }

        public static Texture2D GetContent(UnityWebRequest www)
        {
            var handler = www.downloadHandler as DownloadHandlerTexture;
            return handler == null ? null : handler._texture;
        }
    }

    public static class UnityWebRequestTexture
    {
        public static UnityWebRequest GetTexture(string uri)
        {
            return new UnityWebRequest(uri, "GET") { downloadHandler = new DownloadHandlerTexture() };
        }
    }
}
