// Game server stand-in: the HTTP host. POST <url>?accessToken=…[&msgtype=…] with a JSON array of
// {type, data}; the reply is a JSON array of {type, data}. Binds 127.0.0.1 only.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace GameServer
{
    public class GameServerHost
    {
        public const string ServicePath = "/game";

        private readonly Dispatcher _dispatcher = new Dispatcher();
        private HttpListener _listener;
        private Thread _thread;

        /// <summary>Starts serving on the port (0 = a free one) and returns the service URL.</summary>
        public string Start(int port)
        {
            if (port == 0)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint) probe.LocalEndpoint).Port;
                probe.Stop();
            }

            _listener = new HttpListener();
            _listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", port));
            _listener.Start();

            // One thread answers the requests in turn, so the in-memory state needs no locks.
            _thread = new Thread(Serve) {IsBackground = true, Name = "GameServer"};
            _thread.Start(_listener);
            return string.Format("http://127.0.0.1:{0}{1}", port, ServicePath);
        }

        public void Stop()
        {
            if (_listener == null)
            {
                return;
            }

            _listener.Close();
            _thread.Join(2000);
            _listener = null;
            _thread = null;
        }

        private void Serve(object state)
        {
            var listener = (HttpListener) state;
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return; // closed by Stop
                }

                try
                {
                    Answer(context);
                }
                catch (Exception e)
                {
                    Console.WriteLine("[GameServer] request failed: " + e.Message);
                }
            }
        }

        private void Answer(HttpListenerContext context)
        {
            var request = context.Request;
            var response = context.Response;
            if (request.HttpMethod != "POST" || request.Url.AbsolutePath.TrimEnd('/') != ServicePath)
            {
                response.StatusCode = 404;
                response.Close();
                return;
            }

            string body;
            using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
            {
                body = reader.ReadToEnd();
            }

            string reply = _dispatcher.Handle(request.QueryString["accessToken"], body);
            Console.WriteLine("[GameServer] {0} -> {1}", body, reply);

            byte[] bytes = Encoding.UTF8.GetBytes(reply);
            response.StatusCode = 200;
            response.ContentType = "application/json; charset=utf-8";
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.Close();
        }
    }
}
