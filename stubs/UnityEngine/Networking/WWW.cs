// Stand-in for the Unity engine's WWW and WWWForm: WWW is a real HTTP request (GET, or POST when it has
// a body) that a coroutine can yield; it is done during the frame after the response has arrived, and
// disposing it drops the response. A form keeps its fields for the code it is handed to.
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;
using UnityEngine.Networking;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        private byte[] _bytes = new byte[0];
        private string _error;
        private bool _done;

        public WWW(string url) : this(url, null, null) { }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            HttpTransport.Start(postData == null ? "GET" : "POST", url, postData, headers, 0, result =>
            {
                _bytes = result.data;
                if (result.networkError != null) _error = result.networkError;
                else if (result.isHttpError) _error = result.code + " " + result.reason;
                _done = true;
            });
        }

        public override bool keepWaiting { get { return !_done; } }

        public string url { get; private set; }

        public bool isDone { get { return _done; } }

        // Null while the request runs and after a success.
        public string error { get { return _error; } }

        public byte[] bytes
        {
            get
            {
                if (_bytes == null) throw new ObjectDisposedException("WWW");
                return _bytes;
            }
        }

        public string text { get { return Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF'); } }

        // A new texture each time, holding the downloaded image.
        public Texture2D texture
        {
            get
            {
                var t = new Texture2D(2, 2);
                t.LoadImage(bytes);
                return t;
            }
        }

        public void LoadImageIntoTexture(Texture2D texture) { texture.LoadImage(bytes); }

        public void Dispose() { _bytes = null; }

        public static string UnEscapeURL(string s) { return HttpUtility.UrlDecode(s); }
    }

    public class WWWForm
    {
        private readonly List<KeyValuePair<string, byte[]>> _fields = new List<KeyValuePair<string, byte[]>>();

        public void AddField(string fieldName, string value)
        {
            _fields.Add(new KeyValuePair<string, byte[]>(fieldName, Encoding.UTF8.GetBytes(value ?? "")));
        }

        public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType)
        {
            _fields.Add(new KeyValuePair<string, byte[]>(fieldName, contents));
        }
    }
}
