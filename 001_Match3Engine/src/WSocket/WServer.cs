/*
 * Live battle connection: Connect signs the user id and current time with HMAC-SHA1, opens a
 * BestHTTP websocket to the configured URL and wires its callbacks. Outgoing DTOs are stamped with
 * a uid and sent as JSON text. Each incoming message is parsed once for its eid, and the raw JSON
 * goes to every subscribed listener with that name, which parses its own type. Connection state
 * reaches callers through the four public events.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using BestHTTP.WebSocket;
using UnityEngine;
using UnityEngine.Networking;

namespace WSocket
{
    public class WServer : ISocketServer
    {
        /// <summary>
        /// HMAC key for the connection signature built in Connect.
        /// </summary>
        private const string SIGNATURE_KEY =
            "YOUR_SIGNATURE_KEY";

        private const int VERSION = 1;

        /// <summary>
        /// Each event starts with an empty delegate, so it can be invoked without a null check even
        /// when nobody subscribed.
        /// </summary>
        public event Action<WServer> OnConnectEvent = delegate { };

        public event Action<WServer> OnDisconnectEvent = delegate { };

        public event Action<WServer, string> OnErrorEvent = delegate { };

        public event Action<bool> OnLowConnectionEvent = delegate { };

        private WebSocket _socket;
        private readonly string _userId;
        private readonly List<IListener> _listenerlist;


        public WServer(string userId)
        {
            _userId = userId;
            _listenerlist = new List<IListener>();
        }

        public void Connect()
        {
            // The signed input is the user id followed directly by the millisecond time, so id
            // "10" at time 12345 signs "1012345".
            var currentTime = DateTimeUtils.GetCurrentTimeInMs();
            var sign = ComputeHmac(
                Encoding.UTF8.GetBytes(_userId + currentTime),
                Encoding.UTF8.GetBytes(SIGNATURE_KEY));

			    string format = ResourceManager.GetGeneralSettings().GetCurrentEnvironmentSettings().webSocketUrl + "?userId={0}&time={1}&sign={2}&version=" + VERSION;
			    // The Base64 signature is URL-escaped because its +, / and = characters would
			    // otherwise alter the query.
			    String url = string.Format (format, _userId, currentTime, UnityWebRequest.EscapeURL (sign));

            UnityEngine.Debug.Log("Connect " + url);
            // Each call builds a new socket with 3000 ms pings, a 10 second silence limit and a 3
            // second low-connection threshold.
            _socket = new WebSocket(new Uri(url));

            _socket.PingFrequency = 3000;
            _socket.StartPingThread = true;
            _socket.CloseAfterNoMesssage = TimeSpan.FromSeconds(10);
            _socket.LowConnectionTime = TimeSpan.FromSeconds(3);
            _socket.OnOpen += OnOpen;
            _socket.OnMessage += OnMessage;
            _socket.OnClosed += OnClosed;
            _socket.OnError += OnError;
            _socket.OnLowConnection += OnLowConnection;
            _socket.Open();
        }

        public bool IsOpen()
        {
            return _socket != null && _socket.IsOpen;
        }

        public void SendMessage<T>(T eventObj) where T : BaseEventDTO
        {
            // uid is overwritten with GameServer.Instance.GetActualId, not the id given to the
            // constructor; time keeps whatever the caller set.
            eventObj.uid = GameServer.Instance.GetActualId;
            if (ResourceManager.GetGeneralSettings().DebugMode)
            {
                UnityEngine.Debug.Log("Send " + eventObj.ToString());
            }

            _socket.Send(eventObj.ToString());
        }

        public void Close()
        {
            UnityEngine.Debug.Log("Disconnect");
            // Handlers are cleared after Close, so anything the socket reports later no longer
            // reaches this instance.
            _socket.Close();
            _socket.OnOpen = null;
            _socket.OnMessage = null;
            _socket.OnClosed = null;
            _socket.OnError = null;
            _socket.OnLowConnection = null;
        }

        /// <summary>
        /// Duplicates are allowed, and each copy is raised.
        /// </summary>
        public void Subscribe(IListener listener)
        {
            if (ResourceManager.GetGeneralSettings().DebugMode)
            {
                UnityEngine.Debug.Log("Subscribe " + listener.Name);
            }

            _listenerlist.Add(listener);
        }

        public void Unsubscribe(IListener listener)
        {
            if (ResourceManager.GetGeneralSettings().DebugMode)
            {
                UnityEngine.Debug.Log("Unsubscribe " + listener.Name);
            }

            _listenerlist.Remove(listener);
        }

        /// <summary>
        /// Clears every listener at once, without the debug log the single-listener overload
        /// writes.
        /// </summary>
        public void Unsubscribe()
        {
            _listenerlist.Clear();
        }

        public void RaiseFakeEvent<T>(T eventObj) where T : BaseEventDTO
        {
            Debug.LogErrorFormat("Mock event is not supported on this implementation {0}", eventObj.eid);
        }

        #region WebSocket callbacks

        private void OnOpen(WebSocket webSocket)
        {
            if (ResourceManager.GetGeneralSettings().DebugMode)
            {
                UnityEngine.Debug.Log("OnOpen ");
            }

            OnConnectEvent(this);
        }

        private void OnMessage(WebSocket webSocket, string data)
        {
            if (ResourceManager.GetGeneralSettings().DebugMode)
            {
                UnityEngine.Debug.Log("OnMessage " + data);
            }

            // Only the base fields are read here, to find the eid; the untouched string is passed
            // on so each listener can parse its own subclass.
            var dto = JsonUtility.FromJson<BaseEventDTO>(data);

            RaiseEvent(dto, data);
        }

        /// <summary>
        /// The close code and reason are ignored; subscribers learn only that the socket closed.
        /// </summary>
        private void OnClosed(WebSocket webSocket, UInt16 code, string message)
        {
            OnDisconnectEvent(this);
        }

        private void OnError(WebSocket webSocket, System.Exception ex)
        {
            if (ResourceManager.GetGeneralSettings().DebugMode)
            {
                UnityEngine.Debug.LogError(ex.Message);
            }

            OnErrorEvent(this, ex.Message);
        }

        private void OnLowConnection(WebSocket webSocket, bool isLow)
        {
            OnLowConnectionEvent(isLow);
        }

        #endregion

        /// <summary>
        /// Raises every listener whose Name equals the eid, not just the first: a message with eid
        /// connectedToBattle reaches all listeners named connectedToBattle. Count is reread on each
        /// pass, so listeners added by a callback are checked too.
        /// </summary>
        private void RaiseEvent(BaseEventDTO eventDTO, string data)
        {
            var raised = false;
            for (int i = 0; i < _listenerlist.Count; i++)
            {
                if (_listenerlist[i].Name.Equals(eventDTO.eid))
                {
                    var listener = _listenerlist[i];
                    listener.Raise(data);
                    raised = true;
                    if (i >= _listenerlist.Count || _listenerlist[i] != listener)
                    {
                        i--;
                    }
                }
            }

            if (!raised && ResourceManager.GetGeneralSettings().DebugMode)
            {
                UnityEngine.Debug.Log(eventDTO.eid);
            }
        }

        /// <summary>
        /// HMAC-SHA1 yields a 20-byte hash, which Base64 turns into a 28-character string.
        /// </summary>
        private string ComputeHmac(byte[] input, byte[] key)
        {
            using (var hmac = new HMACSHA1(key))
            {
                return Convert.ToBase64String(hmac.ComputeHash(input));
            }
        }
    }
}
