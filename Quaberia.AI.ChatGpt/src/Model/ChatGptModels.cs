using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Quaberia.AI.ChatGpt.Model
{
    public enum MessageRole
    {
        system,
        user,
        assistant
    }

    public class ChatCompletionMessage
    {
        [JsonProperty("role")]
        [JsonConverter(typeof(StringEnumConverter))]
        public MessageRole Role { get; set; }

        [JsonProperty("content")]
        public string Content { get; set; }
    }

    /// <summary>
    /// The body of a chat completion request; unset options are left out.
    /// </summary>
    public class ChatCompletionRequest
    {
        [JsonProperty("model")]
        public string Model { get; set; }

        [JsonProperty("messages")]
        public List<ChatCompletionMessage> Messages { get; set; }

        [JsonProperty("temperature", NullValueHandling = NullValueHandling.Ignore)]
        public float? Temperature { get; set; }

        [JsonProperty("top_p", NullValueHandling = NullValueHandling.Ignore)]
        public float? TopP { get; set; }

        [JsonProperty("n", NullValueHandling = NullValueHandling.Ignore)]
        public int? CompletionResponses { get; set; }

        [JsonProperty("max_tokens", NullValueHandling = NullValueHandling.Ignore)]
        public int? MaxTokens { get; set; }

        [JsonProperty("user", NullValueHandling = NullValueHandling.Ignore)]
        public string User { get; set; }
    }

    public class ChatCompletionResponse
    {
        [JsonProperty("choices")]
        public List<ChatCompletionChoice> Choices { get; set; }
    }

    public class ChatCompletionChoice
    {
        [JsonProperty("message")]
        public ChatCompletionMessage Message { get; set; }
    }

    /// <summary>
    /// The fields of a transcription request, sent as a multipart form with the audio file.
    /// </summary>
    public class AudioTranscriptionRequest
    {
        public Stream FileStream { get; set; }
        public string Filename { get; set; }
        public string Model { get; set; }
        public string Prompt { get; set; }
        public string ResponseFormat { get; set; }
        public float? Temperature { get; set; }
        public string Language { get; set; }
    }

    public class AudioTranscriptionResponse
    {
        [JsonProperty("text")]
        public string Text { get; set; }

        [JsonProperty("segments")]
        public List<TranscriptionSegment> Segments { get; set; }
    }

    public class TranscriptionSegment
    {
        [JsonProperty("text")]
        public string Text { get; set; }
    }

    public class ModelList
    {
        [JsonProperty("data")]
        public List<ModelInfo> Data { get; set; }
    }

    public class ModelInfo
    {
        [JsonProperty("id")]
        public string Id { get; set; }
    }
}
