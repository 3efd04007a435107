// The battle server's protocol client as a caller uses it: a message sent over TCP with its length and
// service id, the answer read back, handed to the protocol handler and to the sender's action, and the
// connection closed once no message waits.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using jaldator.protocol;
using ProtoBuf;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class SocketTests
    {
        [Fact]
        public void AMessageIsSentAndItsAnswerHeardThroughTheProtocolHandler()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            KeepAliveRequest heard = null;
            Task server = Task.Run(() =>
            {
                using (var client = listener.AcceptTcpClient())
                using (var stream = client.GetStream())
                {
                    var header = new byte[6];
                    stream.ReadExactly(header, 0, 6);
                    Assert.Equal((short)ProtocolMessagesIds.ProtocolMessagesIdsEnum.KEEP_ALIVE_REQUEST, BitConverter.ToInt16(header, 4));
                    var body = new byte[BitConverter.ToInt32(header, 0) - 2];
                    stream.ReadExactly(body, 0, body.Length);
                    heard = Serializer.Deserialize<KeepAliveRequest>(new MemoryStream(body));
                    var answer = new MemoryStream();
                    Serializer.Serialize(answer, new KeepAliveRequest { sessionId = heard.sessionId + 1, userId = heard.userId });
                    var packet = new byte[answer.Length + 6];
                    BitConverter.GetBytes((int)answer.Length + 2).CopyTo(packet, 0);
                    BitConverter.GetBytes((short)ProtocolMessagesIds.ProtocolMessagesIdsEnum.KEEP_ALIVE_RESPONSE).CopyTo(packet, 4);
                    answer.ToArray().CopyTo(packet, 6);
                    stream.Write(packet, 0, packet.Length);
                    Assert.Equal(0, stream.Read(new byte[1], 0, 1));
                }
            });
            var logs = new List<string>();
            Application.LogCallback onLog = (text, trace, type) => { lock (logs) logs.Add(text); };
            Application.logMessageReceived += onLog;
            try
            {
                var handler = new ProtocolHandler();
                var socket = new ClientSocket("127.0.0.1", port, false, null);
                socket.SetProtocolHandler(handler);
                KeepAliveRequest answered = null;
                Assert.True(socket.SendMessage(ProtocolMessagesIds.ProtocolMessagesIdsEnum.KEEP_ALIVE_REQUEST, new KeepAliveRequest { sessionId = 41, userId = 7 },
                    (id, ms) => answered = Serializer.Deserialize<KeepAliveRequest>(ms)));
                for (int i = 0; i < 500 && answered == null; i++)
                {
                    socket.HandlePendingIncomingMessages();
                    Thread.Sleep(10);
                }
                handler.HandlePendingProtocolMessages();
                handler.HandlePendingProtocolMessages();
                Assert.True(server.Wait(5000));

                Assert.Equal(41, heard.sessionId);
                Assert.Equal(42, answered.sessionId);
                Assert.False(socket.IsConnected());
                lock (logs) Assert.Contains("HandlePendingProtocolMessages with serviceId KEEP_ALIVE_RESPONSE", logs);
            }
            finally
            {
                Application.logMessageReceived -= onLog;
                listener.Stop();
            }
        }
    }
}
