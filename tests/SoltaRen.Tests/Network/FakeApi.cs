/*
 * Serves a local HTTP endpoint for tests. Each request is recorded with its method, raw URL,
 * Authorization header and body, then answered with the next queued status and body, or with 404
 * and an empty body once the queue is empty. Serve loops on the thread pool from construction;
 * Dispose closes the listener, which ends the loop.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace SoltaRen.Tests.Network
{
    /// <summary>An HttpListener on 127.0.0.1 that answers queued (status, body) pairs in order and records each request.</summary>
    sealed class FakeApi : IDisposable
    {
        readonly HttpListener _listener = new HttpListener();
        readonly ConcurrentQueue<(int Status, string Body)> _answers = new ConcurrentQueue<(int, string)>();
        public readonly List<(string Method, string Url, string Auth, string Body)> Requests = new List<(string, string, string, string)>();
        public string Base { get; }

        public FakeApi()
        {
            // Port 0 lets the system pick a free loopback port; it is released at once and handed
            // to the HttpListener.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Base = "http://127.0.0.1:" + port;
            _listener.Prefixes.Add(Base + "/");
            _listener.Start();
            Task.Run(Serve);
        }

        public FakeApi Answer(int status, string body) { _answers.Enqueue((status, body)); return this; }

        async Task Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext c;
                try { c = await _listener.GetContextAsync(); } catch { return; }
                var body = new StreamReader(c.Request.InputStream).ReadToEnd();
                // Serve adds from a pool thread, so each addition takes a lock on the list.
                lock (Requests) Requests.Add((c.Request.HttpMethod, c.Request.RawUrl, c.Request.Headers["Authorization"], body));
                var (status, text) = _answers.TryDequeue(out var a) ? a : (404, "");
                c.Response.StatusCode = status;
                c.Response.ContentType = "application/json";
                var bytes = Encoding.UTF8.GetBytes(text);
                c.Response.OutputStream.Write(bytes, 0, bytes.Length);
                c.Response.Close();
            }
        }

        public void Dispose() => _listener.Close();
    }
}
