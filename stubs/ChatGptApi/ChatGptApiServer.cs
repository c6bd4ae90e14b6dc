// Stand-in for the ChatGPT web API (models, chat completions, audio transcriptions), an
// HttpListener on 127.0.0.1. It keeps every request it is sent and answers from it: a chat reply
// is built from the request's system prompt and last message, a transcription is the text of the
// uploaded file, split into its sentences. A request without the API key it was started with gets
// 401, one for a model it does not serve gets 404, as the service answers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace ChatGptApi
{
    public class ChatGptApiServer : IDisposable
    {
        private static readonly string[] Served = { "gpt-3.5-turbo", "gpt-4", "whisper-1" };
        private readonly HttpListener _listener = new HttpListener();
        private readonly string _apiKey;

        /// <summary>The body of each chat request, and the fields of each transcription request with the file's text as "file".</summary>
        public List<JObject> ChatRequests { get; } = new List<JObject>();
        public List<Dictionary<string, string>> TranscriptionRequests { get; } = new List<Dictionary<string, string>>();

        /// <summary>The API's base URL, for the connection's Base URL setting.</summary>
        public string Url { get; }

        public ChatGptApiServer(string apiKey)
        {
            _apiKey = apiKey;
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Url = $"http://127.0.0.1:{port}/v1/";
            _listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            _listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        private void Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try { context = _listener.GetContext(); } catch (Exception) { return; }
                int status = 200;
                JObject reply;
                try { reply = Answer(context.Request, ref status); }
                catch (Exception ex) { status = 400; reply = Error(ex.Message); }
                var bytes = Encoding.UTF8.GetBytes(reply.ToString());
                context.Response.StatusCode = status;
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        private JObject Answer(HttpListenerRequest request, ref int status)
        {
            if (request.Headers["Authorization"] != "Bearer " + _apiKey)
            {
                status = 401;
                return Error("Incorrect API key provided.");
            }
            var body = new MemoryStream();
            request.InputStream.CopyTo(body);
            string model;
            JObject reply;
            switch (request.HttpMethod + " " + request.Url.AbsolutePath)
            {
                case "GET /v1/models":
                    return new JObject { ["data"] = new JArray(Served.Select(m => new JObject { ["id"] = m })) };
                case "POST /v1/chat/completions":
                    var chat = JObject.Parse(Encoding.UTF8.GetString(body.ToArray()));
                    lock (ChatRequests) ChatRequests.Add(chat);
                    model = (string)chat["model"];
                    var messages = (JArray)chat["messages"];
                    var system = messages.FirstOrDefault(m => (string)m["role"] == "system");
                    var prefix = system == null ? "" : $"({system["content"]}) ";
                    var last = (string)messages.Last["content"];
                    reply = new JObject { ["choices"] = new JArray(Enumerable.Range(1, (int?)chat["n"] ?? 1).Select(i => new JObject { ["index"] = i - 1, ["message"] = new JObject { ["role"] = "assistant", ["content"] = $"{prefix}Reply {i} to: {last}" } })) };
                    break;
                case "POST /v1/audio/transcriptions":
                    var fields = Multipart(body.ToArray(), request.ContentType);
                    lock (TranscriptionRequests) TranscriptionRequests.Add(fields);
                    model = fields["model"];
                    var sentences = Regex.Split(fields["file"].Trim(), @"(?<=[.!?])\s+");
                    reply = new JObject { ["text"] = fields["file"].Trim(), ["segments"] = new JArray(sentences.Select(s => new JObject { ["text"] = s })) };
                    break;
                default:
                    status = 404;
                    return Error("Unknown request.");
            }
            if (!Served.Contains(model))
            {
                status = 404;
                return Error($"The model '{model}' does not exist");
            }
            return reply;
        }

        private static JObject Error(string message) => new JObject { ["error"] = new JObject { ["message"] = message } };

        /// <summary>The fields of a multipart form, each file field as its text.</summary>
        private static Dictionary<string, string> Multipart(byte[] body, string contentType)
        {
            var boundary = "--" + contentType.Split(new[] { "boundary=" }, StringSplitOptions.None)[1].Trim('"');
            var fields = new Dictionary<string, string>();
            foreach (var part in Encoding.UTF8.GetString(body).Split(new[] { boundary }, StringSplitOptions.None))
            {
                var split = part.IndexOf("\r\n\r\n", StringComparison.Ordinal);
                var name = Regex.Match(part, "name=\"?([^\";\r\n]+)\"?");
                if (split > 0 && name.Success)
                {
                    fields[name.Groups[1].Value] = part.Substring(split + 4).TrimEnd('\r', '\n');
                }
            }
            return fields;
        }

        public void Dispose()
        {
            _listener.Close();
        }
    }
}
