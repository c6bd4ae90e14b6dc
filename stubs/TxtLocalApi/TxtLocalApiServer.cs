// Stand-in for the txtlocal SMS gateway (sendsmspost.php), an HttpListener on 127.0.0.1. It keeps
// the form of each message it is sent and answers from it with the numbers it sent to; a wrong
// username or password gets 401, a message without text or numbers 400. The code posts to the
// gateway's fixed address, so Route registers that address with .NET's WebRequest to reach this
// server instead.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Web;

namespace TxtLocalApi
{
    public class TxtLocalApiServer : IDisposable, IWebRequestCreate
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly string _username;
        private readonly string _password;

        /// <summary>The form fields of each message posted.</summary>
        public List<NameValueCollection> Messages { get; } = new List<NameValueCollection>();

        public string Url { get; }

        public TxtLocalApiServer(string username, string password)
        {
            _username = username;
            _password = password;
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Url = $"http://127.0.0.1:{port}/";
            _listener.Prefixes.Add(Url);
            _listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        /// <summary>Sends the requests that .NET makes to the gateway address to this server.</summary>
        public void Route(string gatewayUrl)
        {
            WebRequest.RegisterPrefix(gatewayUrl, this);
        }

        public WebRequest Create(Uri uri)
        {
            return WebRequest.CreateDefault(new Uri(new Uri(Url), uri.PathAndQuery));
        }

        private void Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try { context = _listener.GetContext(); } catch (Exception) { return; }
                var form = HttpUtility.ParseQueryString(new StreamReader(context.Request.InputStream).ReadToEnd());
                string reply;
                if (context.Request.Url.AbsolutePath != "/sendsmspost.php" || form["uname"] != _username || form["pword"] != _password)
                {
                    context.Response.StatusCode = 401;
                    reply = "Error=Invalid login";
                }
                else if (string.IsNullOrEmpty(form["message"]) || string.IsNullOrEmpty(form["selectednums"]))
                {
                    context.Response.StatusCode = 400;
                    reply = "Error=No message or numbers";
                }
                else
                {
                    lock (Messages) Messages.Add(form);
                    reply = $"{(form["test"] == "1" ? "TestMode=1" : "MessageReceived=" + form["message"])}&From={form["from"]}&SentTo={form["selectednums"]}";
                }
                var bytes = Encoding.UTF8.GetBytes(reply);
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            _listener.Close();
        }
    }
}
