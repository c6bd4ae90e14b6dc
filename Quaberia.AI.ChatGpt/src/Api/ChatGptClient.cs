using System;
using System.Globalization;
using System.Net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;
using Quaberia.AI.ChatGpt.Model;
using Quaberia.AI.ChatGpt.Objects;
using Quaberia.Core.Extensions;
using Quaberia.Core.Objects;

namespace Quaberia.AI.ChatGpt.Api
{
    /// <summary>
    /// REST client of the ChatGPT API at the connection's base URL, authorised with its API key.
    /// A refused key or an unreachable service throws a ConnectionException, which ends a task's
    /// run; any other error reply throws with the service's message.
    /// </summary>
    public class ChatGptClient
    {
        private readonly RestClient _client;
        private readonly ChatGptConnection _connection;

        public ChatGptClient(ChatGptConnection connection)
        {
            _connection = connection;
            _client = new RestClient(new RestClientOptions(connection.BaseUrl));
            _client.SetupRestClientFromQuaberiaSettings();
            Chat = new ChatApi(this);
            Audio = new AudioApi(this);
            Models = new ModelsApi(this);
        }

        public ChatApi Chat { get; }

        public AudioApi Audio { get; }

        public ModelsApi Models { get; }

        internal T Execute<T>(RestRequest request)
        {
            request.AddHeader("Authorization", "Bearer " + _connection.ApiKey);
            var response = _client.ExecuteAsync(request).Result;
            if (response.ResponseStatus != ResponseStatus.Completed || response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
            {
                throw new ConnectionException($"Could not connect to ChatGPT: {ErrorMessage(response)}", _connection);
            }
            if (!response.IsSuccessful)
            {
                throw new Exception($"ChatGPT returned an error: {ErrorMessage(response)}");
            }
            return JsonConvert.DeserializeObject<T>(response.Content);
        }

        /// <summary>
        /// The service's error message, else the transport error, else the status code.
        /// </summary>
        private static string ErrorMessage(RestResponse response)
        {
            try
            {
                var message = (string)JObject.Parse(response.Content)["error"]?["message"];
                if (!string.IsNullOrEmpty(message))
                {
                    return message;
                }
            }
            catch (Exception)
            {
            }
            return response.ErrorMessage ?? $"{(int)response.StatusCode} {response.StatusDescription}";
        }

        public class ChatApi
        {
            private readonly ChatGptClient _client;

            internal ChatApi(ChatGptClient client) { _client = client; }

            public ChatCompletionResponse CreateChatCompletion(ChatCompletionRequest request)
            {
                var restRequest = new RestRequest("chat/completions", Method.Post);
                restRequest.AddStringBody(JsonConvert.SerializeObject(request), DataFormat.Json);
                return _client.Execute<ChatCompletionResponse>(restRequest);
            }
        }

        public class AudioApi
        {
            private readonly ChatGptClient _client;

            internal AudioApi(ChatGptClient client) { _client = client; }

            public AudioTranscriptionResponse CreateTranscription(AudioTranscriptionRequest request)
            {
                var restRequest = new RestRequest("audio/transcriptions", Method.Post) { AlwaysMultipartFormData = true };
                restRequest.AddFile("file", () => request.FileStream, request.Filename);
                restRequest.AddParameter("model", request.Model);
                restRequest.AddParameter("response_format", request.ResponseFormat);
                if (!string.IsNullOrEmpty(request.Prompt)) restRequest.AddParameter("prompt", request.Prompt);
                if (request.Temperature.HasValue) restRequest.AddParameter("temperature", request.Temperature.Value.ToString(CultureInfo.InvariantCulture));
                if (!string.IsNullOrEmpty(request.Language)) restRequest.AddParameter("language", request.Language);
                return _client.Execute<AudioTranscriptionResponse>(restRequest);
            }
        }

        public class ModelsApi
        {
            private readonly ChatGptClient _client;

            internal ModelsApi(ChatGptClient client) { _client = client; }

            public ModelList ListModels()
            {
                return _client.Execute<ModelList>(new RestRequest("models"));
            }
        }
    }
}
