// Stand-in for the ChatGPT web API (models, chat completions, audio transcriptions), on the shared
// stand-in server (stubs/ApiStandIn) on 127.0.0.1. It keeps every request it is sent and answers
// from it: a chat reply is built from the request's system prompt and last message, a transcription
// is the text of the uploaded file, split into its sentences. A request without the API key it was
// started with gets 401, one for a model it does not serve gets 404, as the service answers.
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using ApiStandIn;
using Newtonsoft.Json.Linq;

namespace ChatGptApi
{
    public class ChatGptApiServer : StandInServer
    {
        private static readonly string[] Served = { "gpt-3.5-turbo", "gpt-4", "whisper-1" };
        private readonly string _apiKey;

        /// <summary>The body of each chat request, and the fields of each transcription request with the file's text as "file".</summary>
        public List<JObject> ChatRequests { get; } = new List<JObject>();
        public List<Dictionary<string, string>> TranscriptionRequests { get; } = new List<Dictionary<string, string>>();

        /// <summary>The API's base URL, for the connection's Base URL setting.</summary>
        public new string Url => base.Url + "v1/";

        public ChatGptApiServer(string apiKey)
        {
            _apiKey = apiKey;
            Route("GET", "/v1/models", r => StandInResponse.Json(new JObject { ["data"] = new JArray(Served.Select(m => new JObject { ["id"] = m })) }));
            Route("POST", "/v1/chat/completions", r =>
            {
                var chat = (JObject)r.Json();
                lock (ChatRequests) ChatRequests.Add(chat);
                var messages = (JArray)chat["messages"];
                var system = messages.FirstOrDefault(m => (string)m["role"] == "system");
                var prefix = system == null ? "" : $"({system["content"]}) ";
                var last = (string)messages.Last["content"];
                return Answer((string)chat["model"], new JObject { ["choices"] = new JArray(Enumerable.Range(1, (int?)chat["n"] ?? 1).Select(i => new JObject { ["index"] = i - 1, ["message"] = new JObject { ["role"] = "assistant", ["content"] = $"{prefix}Reply {i} to: {last}" } })) });
            });
            Route("POST", "/v1/audio/transcriptions", r =>
            {
                var fields = r.Form().ToDictionary(f => f.Key, f => Encoding.UTF8.GetString(f.Value).TrimEnd('\r', '\n'));
                lock (TranscriptionRequests) TranscriptionRequests.Add(fields);
                var sentences = Regex.Split(fields["file"].Trim(), @"(?<=[.!?])\s+");
                return Answer(fields["model"], new JObject { ["text"] = fields["file"].Trim(), ["segments"] = new JArray(sentences.Select(s => new JObject { ["text"] = s })) });
            });
            Start();
        }

        protected override StandInResponse Authenticate(StandInRequest request) =>
            request.Headers["Authorization"] == "Bearer " + _apiKey ? null : Error("Incorrect API key provided.", 401);

        /// <summary>The shared server's own answers (no such request, a body it could not read) in the API's error form.</summary>
        protected override void Answering(StandInRequest request, StandInResponse response)
        {
            if (response.Body is JObject body && body["errors"] != null) response.Body = Error((string)body["errors"], response.Status).Body;
        }

        private static StandInResponse Answer(string model, JObject reply) => Served.Contains(model) ? StandInResponse.Json(reply) : Error($"The model '{model}' does not exist", 404);

        private static StandInResponse Error(string message, int status) => StandInResponse.Json(new JObject { ["error"] = new JObject { ["message"] = message } }, status);
    }
}
