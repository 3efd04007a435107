/*
 * Runs a TCP client that sends protobuf requests one at a time and hands their replies back to a
 * polling thread. SendMessage queues a request, and when the socket is down and no worker exists
 * it starts a worker thread. The worker connects, sends the first queued request, then reads one
 * length-prefixed reply and sends the next request, repeating until the queue is empty, when it
 * disconnects and exits. Each event goes straight to the optional ProtocolHandler, while the
 * matching request's action is queued until HandlePendingIncomingMessages is called.
 * currentProcessedMessage ties each reply to the request sent just before it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using ProtoBuf;
using jaldator.protocol;

public class ClientSocket
{
    /// <summary>
    /// Events passed to ProtocolHandler.OnProtocolMessage: CONNECTED and CONNECT_FAILED carry
    /// serviceId 0 and no stream, and MSG_RECEIVED carries the reply body.
    /// </summary>
    public enum NetworkMsgEnum { CONNECTED, DISCONNECTED, MSG_RECEIVED, CONNECT_FAILED };

    private Socket m_socket = null;
    private string m_ip = string.Empty;
    private int m_port;
    private Thread m_workerThread;
    /// <summary>
    /// Unity Time.time of the last SendMessage call; stays -1 until the first one.
    /// </summary>
    private float m_lastNetworkEventTime = -1.0f;
    /// <summary>
    /// Cleared by Connect and set by Disconnect only when called from outside the worker; the
    /// worker loop tests it before each reply.
    /// </summary>
    private bool m_stopFlag;
    /// <summary>
    /// True from a successful connect() until the next Disconnect; SendMessage reads it to choose
    /// between queueing and a direct send.
    /// </summary>
    private bool m_isConnected;

    private ProtocolHandler m_handler;

    /// <summary>
    /// Requests waiting for the worker, filled by SendMessage and taken one per reply by
    /// sendNextPendingMessage.
    /// </summary>
    private Queue<OutgoingNetworkMessage> pendingOutgoingMessagesQueue = new Queue<OutgoingNetworkMessage>();
    private readonly object outgoingSyncLock = new object();
    /// <summary>
    /// The request the worker sent last; the next reply is paired with its action, and onSendFailed
    /// runs its failureAction.
    /// </summary>
    private OutgoingNetworkMessage currentProcessedMessage = null;
    private Action sessionExpiredHandler;

    /// <summary>
    /// Reply actions waiting to run, filled on the worker thread and emptied one per call by
    /// HandlePendingIncomingMessages.
    /// </summary>
    private Queue<IncomingNetworkMessage> pendingIncomingMessagesQueue = new Queue<IncomingNetworkMessage>();
    private readonly object incomingSyncLock = new object();

    private bool verbose = true;


    /// <summary>
    /// A queued request: the id written into the packet header, the protobuf body, the callback for
    /// its reply and an optional callback for a failed exchange.
    /// </summary>
    private class OutgoingNetworkMessage
    {
        public ProtocolMessagesIds.ProtocolMessagesIdsEnum serviceId;
        public IExtensible msg;
        public Action<ProtocolMessagesIds.ProtocolMessagesIdsEnum, MemoryStream> action;
        public Action failureAction;

        public OutgoingNetworkMessage(ProtocolMessagesIds.ProtocolMessagesIdsEnum serviceId, IExtensible msg, Action<ProtocolMessagesIds.ProtocolMessagesIdsEnum, MemoryStream> action, Action failureAction = null)
        {
            this.serviceId = serviceId;
            this.msg = msg;
            this.action = action;
            this.failureAction = failureAction;
        }
    }

    private class IncomingNetworkMessage
    {
        public ProtocolMessagesIds.ProtocolMessagesIdsEnum serviceId;
        public MemoryStream ms;
        public Action<ProtocolMessagesIds.ProtocolMessagesIdsEnum, MemoryStream> action;

        public IncomingNetworkMessage(ProtocolMessagesIds.ProtocolMessagesIdsEnum serviceId, MemoryStream ms, Action<ProtocolMessagesIds.ProtocolMessagesIdsEnum, MemoryStream> action)
        {
            this.serviceId = serviceId;
            this.ms = ms;
            this.action = action;
        }
    }


    // ----------------------
    public ClientSocket(string ip, int port, bool verbose, Action sessionExpiredHandler)
    {
        Init(ip, port, verbose, sessionExpiredHandler);
    }

    public string GetIp()
    {
        return m_ip;
    }

    public int GetPort()
    {
        return m_port;
    }

    public float GetLastNetworkEventTime()
    {
        return m_lastNetworkEventTime;
    }

    public void SetProtocolHandler(ProtocolHandler ph)
    {
        m_handler = ph;
    }

    /// <summary>
    /// Only stores settings; nothing connects until Connect or a queued SendMessage.
    /// </summary>
    public void Init(string ip, int port, bool verbose, Action sessionExpiredHandler)
    {
        m_ip = ip;
        m_port = port;
        this.verbose = verbose;
        this.sessionExpiredHandler = sessionExpiredHandler;
    }

    /// <summary>
    /// Replaces any running worker with a fresh one and always returns true; whether the connection
    /// worked is reported later as CONNECTED or CONNECT_FAILED.
    /// </summary>
    public bool Connect()
    {
        if (m_workerThread != null)
        {
            m_workerThread.Abort();
            m_workerThread = null;
        }

        m_stopFlag = false;
        m_workerThread = new Thread(workerThread);
        m_workerThread.Start();
        return true;
    }

    /// <summary>
    /// The worker passes fromWorkerFlag true when it is about to return by itself, so only other
    /// callers set m_stopFlag. Returns true only when an open socket was shut down and closed.
    /// </summary>
    public bool Disconnect(bool fromWorkerFlag = false)
    {
        m_isConnected = false;

        try
        {
            if (m_workerThread != null)
            {
                if (!fromWorkerFlag)
                {
                    m_stopFlag = true;
                }
                // Clearing the reference lets a later SendMessage start a new worker through
                // Connect.
                m_workerThread = null;
            }

            if (m_socket != null)
            {
                m_socket.Shutdown(SocketShutdown.Both);
                m_socket.Disconnect(false);
                m_socket.Close();
                m_socket = null;
                return true;
            }
        }
        catch (SocketException err)
        {
            log("SocketException: " + err.ToString());
        }
        catch (ObjectDisposedException err)
        {
            // Already disconnected
            log("ObjectDisposedException: " + err.ToString());
        }
        return false;
    }

    public bool IsConnected()
    {
        return m_isConnected;
    }

    // returns true on success

    public bool SendMessage(ProtocolMessagesIds.ProtocolMessagesIdsEnum serviceId, IExtensible msg, Action<ProtocolMessagesIds.ProtocolMessagesIdsEnum, MemoryStream> action = null, Action failureAction = null, bool forceAddToQueueFlag = false)
    {
        m_lastNetworkEventTime = Time.time; // update last network activity

        // Queues whenever the socket is down, the caller forces it, or a worker exists, so
        // requests made during an exchange wait their turn. A direct send keeps neither action nor
        // failureAction.
        if (!m_isConnected || forceAddToQueueFlag || m_workerThread != null)
        {
            lock (outgoingSyncLock)
            {
                pendingOutgoingMessagesQueue.Enqueue(new OutgoingNetworkMessage(serviceId, msg, action, failureAction));
                // Only a request into an idle, unconnected client starts the worker; a true result
                // here means queued, not delivered.
                if (!m_isConnected && m_workerThread == null)
                {
                    return Connect();
                }
                return true;
            }
        }

        return sendMessage(serviceId, msg);
    }

    private bool sendMessage(ProtocolMessagesIds.ProtocolMessagesIdsEnum serviceId, IExtensible msg)
    {
        log("SendMessage: " + serviceId.ToString());
        lock (this)
        {
            try
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    Serializer.Serialize(ms, msg);
                    // Layout is a 4-byte length, a 2-byte service id, then the body, the length
                    // counting id and body but not itself. A 10-byte body gives packetLen 16 and a
                    // prefix value of 12.
                    long packetLen = ms.Length + 6;
                    byte[] lengthPrefix = new byte[packetLen];
                    // BitConverter uses machine byte order; workerThread decodes headers as
                    // little-endian.
                    BitConverter.GetBytes((int)(packetLen - 4)).CopyTo(lengthPrefix, 0);
                    BitConverter.GetBytes((short)serviceId).CopyTo(lengthPrefix, 4);
                    ms.ToArray().CopyTo(lengthPrefix, 6);

                    int bytesSent = m_socket.Send(lengthPrefix);
                    // A partial send gives false, as does any exception, including one from a null
                    // socket.
                    return bytesSent == packetLen;
                }
            }
            catch (SocketException err)
            {
                log(err.ToString());
                return false;
            }
            catch
            {
                return false;
            }
        }
    }

    /// <summary>
    /// Runs at most one action per call, outside the lock, on the calling thread, so every reply
    /// needs its own call.
    /// </summary>
    public virtual void HandlePendingIncomingMessages()
    {
        IncomingNetworkMessage incomingMsg = null;
        lock (incomingSyncLock)
        {
            if (pendingIncomingMessagesQueue.Count == 0)
            {
                return;
            }
            incomingMsg = pendingIncomingMessagesQueue.Dequeue();
        }
        log("HandlePendingIncomingMessages with serviceId " + incomingMsg.serviceId);
        // Call the final request-response action.
        incomingMsg.action(incomingMsg.serviceId, incomingMsg.ms);
    }

    // returns true if succeded
    private bool sendNextPendingMessage()
    {
        // An empty queue returns false, which the worker takes as the end of the exchange;
        // otherwise the dequeued request becomes currentProcessedMessage.
        lock (outgoingSyncLock)
        {
            if (pendingOutgoingMessagesQueue.Count == 0)
            {
                return false;
            }
            currentProcessedMessage = pendingOutgoingMessagesQueue.Dequeue();
        }
        return sendMessage(currentProcessedMessage.serviceId, currentProcessedMessage.msg);
    }

    // returns true on success

    private bool connect()
    {
        // Blocking IPv4 connect on the worker thread; m_ip must parse as a numeric address, and
        // any failure closes the half-made socket and returns false.
        try
        {
            log("Connecting to " + m_ip + " on port " + m_port);
            IPAddress ipAddress = IPAddress.Parse(m_ip);
            IPEndPoint remoteEP = new IPEndPoint(ipAddress, m_port);

            m_socket = new Socket(AddressFamily.InterNetwork,
                SocketType.Stream, ProtocolType.Tcp);
            m_socket.Connect(remoteEP);
            m_isConnected = true;
            return true;
        }
        catch (SocketException err)
        {
            log(err.Message);
            if (m_socket != null) m_socket.Close();
            m_socket = null;
            return false;
        }
        catch (Exception err)
        {
            log(err.Message);
            if (m_socket != null) m_socket.Close();
            m_socket = null;
            return false;
        }
    }

    // -------------------------------------------------------------

    private void workerThread()
    {
        log("workerThread started");
        bool wasConnected = false;
        // The first pass also connects, fires CONNECTED and sends the first request; later passes
        // reuse the socket. Every exit returns after Disconnect(true).
        while (!m_stopFlag)
        {
            if (wasConnected || connect())
            {
                if (!wasConnected)
                {
                    onMessage(NetworkMsgEnum.CONNECTED, 0, null, 0);
                    wasConnected = true;
                    log("Connected");
                    if (!sendNextPendingMessage())
                    {
                        log("Failed to send message: " + currentProcessedMessage.serviceId);
                        Disconnect(true);
                        return;
                    }
                }


                byte[] headerBuffer = new byte[6];
                if (readFromSocket(headerBuffer, 6)) // read the packet size and the service ID 4 + 2 bytes
                {
                    // Bytes 0-3 hold the id-plus-body length and bytes 4-5 the service id. Header
                    // 0C 00 00 00 07 00 gives packetSize 12 and serviceId 7, so 10 body bytes
                    // follow.
                    int packetSize = (headerBuffer[0] & 0xff)
                        | ((headerBuffer[1] & 0xff) << 8)
                        | ((headerBuffer[2] & 0xff) << 16)
                        | ((headerBuffer[3] & 0xff) << 24);

                    int serviceId = (headerBuffer[4] & 0xff)
                        | ((headerBuffer[5] & 0xff) << 8);

                    log("Got message:" + (ProtocolMessagesIds.ProtocolMessagesIdsEnum)serviceId + " packetLen:" + packetSize);

                    // A size under 2 cannot cover the id already read and would make a negative
                    // buffer length.
                    if (packetSize < 2)
                    {
                        log("Invalid packet size: " + packetSize);
                        Disconnect(true);
                        onSendFailed();
                        return;
                    }

                    byte[] buffer = new byte[packetSize - 2]; // we already read serviceId
                    if (readFromSocket(buffer, packetSize - 2))
                    {

                        // onMessage gives false only when its own code throws, not when the
                        // handler does.
                        if (!onMessage(NetworkMsgEnum.MSG_RECEIVED, serviceId, buffer, packetSize))
                        {
                            log("onMessage returned false!");
                            Disconnect(true);
                            return;
                        }

                        // Sending right after each reply keeps one request in flight; an empty
                        // queue closes the connection, so the next SendMessage reconnects.
                        if (!sendNextPendingMessage())
                        {
                            log("No pending messages found, close socket...");
                            Disconnect(true);
                            return;
                        }
                    }
                    else
                    {
                        log("readFromSocket returned false!");
                        Disconnect(true);
                        onSendFailed();
                        return;
                    }
                }
                else
                {
                    log("readFromSocket on header returned false!");
                    Disconnect(true);
                    onSendFailed();
                    return;
                }
            }
            else // !isConnected()
            {
                // Queued requests stay queued after a failed connect; onSendFailed acts only on
                // currentProcessedMessage.
                onMessage(NetworkMsgEnum.CONNECT_FAILED, 0, null, 0);
                Disconnect(true);
                onSendFailed();
                return;
            }
        }
    }

    /// <summary>
    /// Runs on the worker thread; clearing currentProcessedMessage first makes the callback run at
    /// most once per request.
    /// </summary>
    private void onSendFailed()
    {
        if (currentProcessedMessage != null && currentProcessedMessage.failureAction != null)
        {
            Action failureAction = currentProcessedMessage.failureAction;
            currentProcessedMessage = null;
            failureAction(); 
        }
    }

    // -------------------------------------------------------------

    // returns true on success

    private bool readFromSocket(byte[] buffer, int size)
    {
        // Loops because Receive may return fewer bytes than asked; a return of 0 means the peer
        // closed. Asking for 6 and getting 4 then 2 gives true; 4 then 0 gives false.
        if (m_socket == null) return false;

        try
        {
            int readSize = 0;
            int offset = 0;

            do
            {
                readSize = m_socket.Receive(buffer, offset, size - offset, 0);
                offset += readSize;
            } while (offset < size && readSize > 0); // while we don't get all the buffer and the connection is still OK.

            return offset >= size;
        }
        catch (SocketException err)
        {
            log("readFromSocket error: " + err.ToString());
            return false;
        }
        catch
        {
            return false;
        }
    }

    // -------------------------------------------------------------

    // returns true on success

    private bool onMessage(NetworkMsgEnum msgEnum, int serviceId, byte[] msgBuffer, int msgLen)
    {
        try
        {
            MemoryStream ms = null;
            if (msgBuffer != null) ms = new MemoryStream(msgBuffer);

            if (m_handler != null)
            {
                try
                {
                    // Handler exceptions are logged and swallowed so reply routing continues.
                    m_handler.OnProtocolMessage(msgEnum, (ProtocolMessagesIds.ProtocolMessagesIdsEnum)serviceId, ms, msgLen);
                }
                catch (Exception err)
                {
                    log(err.Message);
                }
            }

            // Check for session expired message - we received reply from the server that we got disconnected from the session.
            if (serviceId == (int)ProtocolMessagesIds.ProtocolMessagesIdsEnum.SESSION_EXPIRED_RESPONSE)
            {
                if (sessionExpiredHandler != null)
                {
                    sessionExpiredHandler();
                }
            }
            else
            {
                // If the message has an action, put it in a pending incoming messages queue to be called by the main thread.
                if (currentProcessedMessage != null && currentProcessedMessage.action != null && msgEnum == NetworkMsgEnum.MSG_RECEIVED)
                {
                    lock (incomingSyncLock)
                    {
                        try
                        {
                            pendingIncomingMessagesQueue.Enqueue(new IncomingNetworkMessage((ProtocolMessagesIds.ProtocolMessagesIdsEnum)serviceId, ms, currentProcessedMessage.action));
                        }
                        catch (Exception err)
                        {
                            log(err.Message);
                        }
                    }
                }
            }
            return true;
        }
        catch (Exception err)
        {
            log(err.Message);
            return false;
        }
    }

	/// <summary>
	/// Prefixes each line with local time; silent unless verbose.
	/// </summary>
	private void log(String log)
	{
		if (verbose)
		{
			Debug.Log("ClientSocket (" + DateTime.Now.ToString() + "): " + log);
		}
	}

}
