using System.Collections.Generic;
using System.Xml.Serialization;

namespace Quaberia.AI.ChatGpt.Objects
{
    public enum ChatCompletionMessageRoleType
    {
        System,
        User,
        Assistant
    }

    /// <summary>
    /// The input and output file of the Chat Completion task.
    /// </summary>
    public class ChatCompletions : IChatGptContainer<ChatCompletion>
    {
        public ChatCompletionOptions Options { get; set; } = new ChatCompletionOptions();

        [XmlElement("ChatCompletion")]
        public List<ChatCompletion> Records { get; set; } = new List<ChatCompletion>();
    }

    /// <summary>
    /// The input and output file of the Speech To Text task.
    /// </summary>
    public class Transcriptions : IChatGptContainer<Transcription>
    {
        public TranscriptionOptions Options { get; set; }

        [XmlElement("Transcription")]
        public List<Transcription> Records { get; set; } = new List<Transcription>();
    }

    /// <summary>
    /// An audio file to transcribe; the task fills in its text and segments.
    /// </summary>
    public class Transcription : IChatGptRecord
    {
        [XmlAttribute]
        public string Id { get; set; }

        public string File { get; set; }

        public TranscriptionOptions Options { get; set; }

        public string Text { get; set; }

        [XmlArrayItem("Segment")]
        public List<string> Segments { get; set; }

        public List<Error> Errors { get; set; }
    }
}
