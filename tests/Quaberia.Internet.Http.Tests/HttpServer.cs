using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Quaberia.Internet.Http.Tests
{
    /// <summary>
    /// A loopback HTTP server for the HTTP task: it keeps every request it is sent (gzip bodies
    /// unpacked) and the body last sent to each path. GET answers a path's body, POST, PUT and PATCH
    /// store the body and answer it back, DELETE removes it; an unknown path gets 404.
    /// </summary>
    public sealed class HttpServer : IDisposable
    {
        public class Request
        {
            public string Method, Path, Body;
            public WebHeaderCollection Headers;
        }

        readonly HttpListener _listener = new HttpListener();
        readonly Dictionary<string, string> _store = new Dictionary<string, string>();
        public readonly List<Request> Requests = new List<Request>();
        public readonly string Url;

        public HttpServer()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            _listener.Prefixes.Add(Url);
            _listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        void Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try { context = _listener.GetContext(); } catch (Exception) { return; }
                var input = context.Request.Headers["Content-Encoding"] == "gzip" ? new GZipStream(context.Request.InputStream, CompressionMode.Decompress) : context.Request.InputStream;
                string body;
                using (var reader = new StreamReader(input, Encoding.UTF8)) body = reader.ReadToEnd();
                var request = new Request { Method = context.Request.HttpMethod, Path = context.Request.Url.AbsolutePath, Body = body, Headers = new WebHeaderCollection { context.Request.Headers } };
                string answer;
                lock (Requests)
                {
                    Requests.Add(request);
                    if (request.Method == "POST" || request.Method == "PUT" || request.Method == "PATCH") answer = _store[request.Path] = body;
                    else if (request.Method == "GET" && _store.ContainsKey(request.Path)) answer = _store[request.Path];
                    else if (request.Method == "DELETE" && _store.Remove(request.Path)) answer = "Deleted " + request.Path;
                    else { context.Response.StatusCode = 404; answer = "No resource at " + request.Path; }
                }
                var bytes = Encoding.UTF8.GetBytes(answer);
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        public string Stored(string path)
        {
            lock (Requests) return _store.TryGetValue(path, out var body) ? body : null;
        }

        public List<Request> Sent(string path)
        {
            lock (Requests) return Requests.Where(r => r.Path == path).ToList();
        }

        public void Dispose() => _listener.Close();
    }
}
