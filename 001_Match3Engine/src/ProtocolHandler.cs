/*
 * Buffers every event ClientSocket reports from its worker thread so a polling thread can take
 * them one at a time. OnProtocolMessage enqueues under syncLock and always returns true;
 * HandlePendingProtocolMessages dequeues at most one per call and only logs its service id, and
 * both are virtual for subclasses to extend.
 */
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using jaldator.protocol;
using UnityEngine;

public class ProtocolHandler
{
    private Queue<NetworkMessage> pendingReceivedMessagesQueue = new Queue<NetworkMessage>();
    private readonly object syncLock = new object();

    private class NetworkMessage
    {
        public ClientSocket.NetworkMsgEnum msgEnum;
        public ProtocolMessagesIds.ProtocolMessagesIdsEnum serviceId;
        /// <summary>
        /// Null for CONNECTED and CONNECT_FAILED events, which also carry serviceId 0.
        /// </summary>
        public MemoryStream ms;
        public int msgSize;

        public NetworkMessage(ClientSocket.NetworkMsgEnum msgEnum, ProtocolMessagesIds.ProtocolMessagesIdsEnum serviceId, MemoryStream ms, int msgSize)
        {
            this.msgEnum = msgEnum;
            this.serviceId = serviceId;
            this.ms = ms;
            this.msgSize = msgSize;
        }
    }

    public ProtocolHandler()
    {
    }

    public virtual bool OnProtocolMessage(ClientSocket.NetworkMsgEnum msgEnum, ProtocolMessagesIds.ProtocolMessagesIdsEnum serviceId, MemoryStream ms, int msgSize)
    {
        lock (syncLock)
        {
            pendingReceivedMessagesQueue.Enqueue(new NetworkMessage(msgEnum, serviceId, ms, msgSize));
        }
        return true;
    }

    public virtual void HandlePendingProtocolMessages()
    {
        NetworkMessage nm = null;
        lock (syncLock)
        {
            if (pendingReceivedMessagesQueue.Count == 0)
            {
                return;
            }
            nm = pendingReceivedMessagesQueue.Dequeue();
        }
        Debug.Log("HandlePendingProtocolMessages with serviceId " + nm.serviceId);
    }
}
