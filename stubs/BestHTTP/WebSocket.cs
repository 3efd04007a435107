// Stand-in for BestHTTP's WebSocket: a real client socket (System.Net.WebSockets.ClientWebSocket). Open
// connects in the background; OnOpen, OnMessage, OnBinary, OnClosed and OnError are raised during frames.
// With the ping thread on, the socket pings every PingFrequency ms and fails with OnError when no answer
// comes within CloseAfterNoMesssage. OnLowConnection is never raised: the socket can't time the pings.
using System;
using System.IO;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine.Networking;
using Socket = System.Net.WebSockets.ClientWebSocket;

namespace BestHTTP.WebSocket
{
    /// <summary>
    /// Wraps a ClientWebSocket for the game's socket code. Open starts a background task that
    /// connects, then joins frame fragments into whole messages before raising OnMessage or
    /// OnBinary, and every callback is posted to MainThread. Sends go out one at a time behind a
    /// semaphore. A failed send or receive cancels the socket and raises OnError at most once. When
    /// the server closes, the socket sends its own close and reports the code and reason through
    /// OnClosed.
    /// </summary>
    public delegate void OnWebSocketOpenDelegate(WebSocket webSocket);

    public delegate void OnWebSocketMessageDelegate(WebSocket webSocket, string message);

    public delegate void OnWebSocketBinaryDelegate(WebSocket webSocket, byte[] data);

    public delegate void OnWebSocketClosedDelegate(WebSocket webSocket, UInt16 code, string message);

    public delegate void OnWebSocketErrorDelegate(WebSocket webSocket, Exception ex);

    public delegate void OnWebSocketLowConnectionDelegate(WebSocket webSocket, bool isLow);

    public class WebSocket
    {
        private readonly Uri _uri;
        private readonly Socket _socket = new Socket();
        private readonly CancellationTokenSource _cancel = new CancellationTokenSource();
        private readonly SemaphoreSlim _sending = new SemaphoreSlim(1, 1);
        private volatile bool _closing;

        public OnWebSocketOpenDelegate OnOpen;
        public OnWebSocketMessageDelegate OnMessage;
        public OnWebSocketBinaryDelegate OnBinary;
        public OnWebSocketClosedDelegate OnClosed;
        public OnWebSocketErrorDelegate OnError;
        public OnWebSocketLowConnectionDelegate OnLowConnection;

        public WebSocket(Uri uri) { _uri = uri; }

        // In milliseconds.
        public int PingFrequency { get; set; } = 1000;

        public bool StartPingThread { get; set; }

        public TimeSpan CloseAfterNoMesssage { get; set; } = TimeSpan.FromSeconds(10);

        public TimeSpan LowConnectionTime { get; set; }

        public bool IsOpen { get { return _socket.State == WebSocketState.Open && !_closing; } }

        public void Open()
        {
            if (StartPingThread)
            {
                _socket.Options.KeepAliveInterval = TimeSpan.FromMilliseconds(PingFrequency);
                _socket.Options.KeepAliveTimeout = CloseAfterNoMesssage;
            }
            Task.Run(Run);
        }

        public void Send(string message) { Send(Encoding.UTF8.GetBytes(message), WebSocketMessageType.Text); }

        public void Send(byte[] buffer) { Send(buffer, WebSocketMessageType.Binary); }

        public void Close()
        {
            if (_closing) return;
            _closing = true;
            Task.Run(async () =>
            {
                try
                {
                    await _socket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, "", CancellationToken.None);
                }
                catch (Exception)
                {
                    _cancel.Cancel();
                }
            });
        }

        private void Send(byte[] data, WebSocketMessageType type)
        {
            if (!IsOpen) return;
            Task.Run(async () =>
            {
                await _sending.WaitAsync();
                try
                {
                    await _socket.SendAsync(new ArraySegment<byte>(data), type, true, _cancel.Token);
                }
                catch (Exception e)
                {
                    Fail(e);
                }
                finally
                {
                    _sending.Release();
                }
            });
        }

        private async Task Run()
        {
            try
            {
                // Only this machine is reached, as with the HTTP stand-in.
                if (!_uri.IsLoopback) throw new WebSocketException(WebSocketError.Faulted, "Cannot resolve destination host");
                await _socket.ConnectAsync(_uri, _cancel.Token);
                Raise(() => { if (OnOpen != null) OnOpen(this); });
                var buffer = new byte[16 * 1024];
                var message = new MemoryStream();
                while (true)
                {
                    var part = await _socket.ReceiveAsync(new ArraySegment<byte>(buffer), _cancel.Token);
                    if (part.MessageType == WebSocketMessageType.Close)
                    {
                        var code = (ushort)(_socket.CloseStatus ?? WebSocketCloseStatus.NormalClosure);
                        var reason = _socket.CloseStatusDescription ?? "";
                        if (_socket.State == WebSocketState.CloseReceived)
                            await _socket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, "", CancellationToken.None);
                        _closing = true;
                        Raise(() => { if (OnClosed != null) OnClosed(this, code, reason); });
                        return;
                    }
                    message.Write(buffer, 0, part.Count);
                    if (!part.EndOfMessage) continue;
                    var data = message.ToArray();
                    message.SetLength(0);
                    if (part.MessageType == WebSocketMessageType.Text)
                    {
                        var text = Encoding.UTF8.GetString(data);
                        Raise(() => { if (OnMessage != null) OnMessage(this, text); });
                    }
                    else
                    {
                        Raise(() => { if (OnBinary != null) OnBinary(this, data); });
                    }
                }
            }
            catch (Exception e)
            {
                Fail(e);
            }
        }

        private void Fail(Exception e)
        {
            if (_closing && _cancel.IsCancellationRequested) return;
            _closing = true;
            _cancel.Cancel();
            Raise(() => { if (OnError != null) OnError(this, e); });
        }

        private void Raise(Action callback) { MainThread.Post(callback); }
    }
}
