// The battle server's protocol client as a caller uses it: a message sent over TCP with its length and
// service id, the answer read back, handed to the protocol handler and to the sender's action, and the
// connection closed once no message waits; a message sent while connected gets its own answer, and one
// after a refused connect connects anew.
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
                    Answer(stream, heard);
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

        // A message sent while the socket is still busy with the first one waits its turn, and its answer
        // reaches its own action, not the first message's.
        [Fact]
        public void AMessageSentWhileConnectedGetsItsOwnAnswerInItsOwnAction()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var firstAnswer = new ManualResetEventSlim();
            Task server = AnswerEachMessage(listener, firstAnswer);
            try
            {
                var socket = new ClientSocket("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port, false, null);
                KeepAliveRequest answeredA = null, answeredB = null;
                socket.SendMessage(ProtocolMessagesIds.ProtocolMessagesIdsEnum.KEEP_ALIVE_REQUEST, new KeepAliveRequest { sessionId = 10 },
                    (id, ms) => answeredA = Serializer.Deserialize<KeepAliveRequest>(ms));
                for (int i = 0; i < 500 && !socket.IsConnected(); i++) Thread.Sleep(10);
                Assert.True(socket.IsConnected());
                socket.SendMessage(ProtocolMessagesIds.ProtocolMessagesIdsEnum.KEEP_ALIVE_REQUEST, new KeepAliveRequest { sessionId = 20 },
                    (id, ms) => answeredB = Serializer.Deserialize<KeepAliveRequest>(ms));
                firstAnswer.Set();
                for (int i = 0; i < 500 && answeredB == null; i++)
                {
                    socket.HandlePendingIncomingMessages();
                    Thread.Sleep(10);
                }

                Assert.Equal(21L, answeredB?.sessionId);
                Assert.Equal(11L, answeredA?.sessionId);
                Assert.True(server.Wait(5000));
            }
            finally
            {
                listener.Stop();
            }
        }

        // After a connect that nothing answered (no server on the port), the next message connects anew once
        // the server is up and is answered.
        [Fact]
        public void AfterARefusedConnectTheNextMessageConnectsAgainAndIsAnswered()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var handler = new ConnectFailures();
            var socket = new ClientSocket("127.0.0.1", port, false, null);
            socket.SetProtocolHandler(handler);
            socket.SendMessage(ProtocolMessagesIds.ProtocolMessagesIdsEnum.KEEP_ALIVE_REQUEST, new KeepAliveRequest { sessionId = 10 });
            // The connect was refused and the socket's thread that tried it has ended.
            Assert.True(handler.FailedOn.Task.Wait(5000));
            Assert.True(handler.FailedOn.Task.Result.Join(5000));

            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Task server = AnswerEachMessage(listener, new ManualResetEventSlim(true));
            try
            {
                KeepAliveRequest answered = null;
                socket.SendMessage(ProtocolMessagesIds.ProtocolMessagesIdsEnum.KEEP_ALIVE_REQUEST, new KeepAliveRequest { sessionId = 20 },
                    (id, ms) => answered = Serializer.Deserialize<KeepAliveRequest>(ms));
                for (int i = 0; i < 500 && answered == null; i++)
                {
                    socket.HandlePendingIncomingMessages();
                    Thread.Sleep(10);
                }

                Assert.Equal(21L, answered?.sessionId);
                Assert.True(server.Wait(5000));
            }
            finally
            {
                listener.Stop();
            }
        }

        // The battle server's side for the cases above: on one connection, each KeepAliveRequest is answered
        // with its session id + 1 (the first once firstAnswer is set), until the client closes.
        private static Task AnswerEachMessage(TcpListener listener, ManualResetEventSlim firstAnswer)
        {
            return Task.Run(() =>
            {
                using (var client = listener.AcceptTcpClient())
                using (var stream = client.GetStream())
                {
                    var header = new byte[6];
                    for (bool first = true; stream.ReadAtLeast(header, 6, false) == 6; first = false)
                    {
                        var body = new byte[BitConverter.ToInt32(header, 0) - 2];
                        stream.ReadExactly(body, 0, body.Length);
                        var heard = Serializer.Deserialize<KeepAliveRequest>(new MemoryStream(body));
                        if (first) firstAnswer.Wait();
                        Answer(stream, heard);
                    }
                }
            });
        }

        // The battle server's answer to a KeepAliveRequest: a KEEP_ALIVE_RESPONSE with its session id + 1.
        private static void Answer(Stream stream, KeepAliveRequest heard)
        {
            var answer = new MemoryStream();
            Serializer.Serialize(answer, new KeepAliveRequest { sessionId = heard.sessionId + 1, userId = heard.userId });
            var packet = new byte[answer.Length + 6];
            BitConverter.GetBytes((int)answer.Length + 2).CopyTo(packet, 0);
            BitConverter.GetBytes((short)ProtocolMessagesIds.ProtocolMessagesIdsEnum.KEEP_ALIVE_RESPONSE).CopyTo(packet, 4);
            answer.ToArray().CopyTo(packet, 6);
            stream.Write(packet, 0, packet.Length);
        }

        // A protocol handler that also tells which of the socket's threads reported a failed connect.
        private class ConnectFailures : ProtocolHandler
        {
            public readonly TaskCompletionSource<Thread> FailedOn = new TaskCompletionSource<Thread>();

            public override bool OnProtocolMessage(ClientSocket.NetworkMsgEnum msgEnum, ProtocolMessagesIds.ProtocolMessagesIdsEnum serviceId, MemoryStream ms, int msgSize)
            {
                if (msgEnum == ClientSocket.NetworkMsgEnum.CONNECT_FAILED) FailedOn.TrySetResult(Thread.CurrentThread);
                return base.OnProtocolMessage(msgEnum, serviceId, ms, msgSize);
            }
        }
    }
}
