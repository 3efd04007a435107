// The HTTP side that the stand-in servers share (the game server's, Sellador's, the battle server's): an
// HttpListener on a free port of 127.0.0.1, each request handed to the server's Answer on a background
// thread; an answer that throws is logged with the server's name. Stop closes the listener.
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace LoopbackStandIn
{
    public abstract class LoopbackHttpServer
    {
        private HttpListener _listener;

        // Listens on a free port of 127.0.0.1 and returns it.
        protected int Listen(string name)
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            _listener = new HttpListener();
            _listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            _listener.Start();
            var listener = _listener;
            new Thread(() => Serve(listener, name)) { IsBackground = true, Name = name }.Start();
            return port;
        }

        public void Stop()
        {
            if (_listener != null) _listener.Close();
            _listener = null;
        }

        private void Serve(HttpListener listener, string name)
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception) { return; }
                try { Answer(context); }
                catch (Exception e) { Console.WriteLine(name + ": " + e.Message); }
            }
        }

        protected abstract void Answer(HttpListenerContext context);
    }
}
