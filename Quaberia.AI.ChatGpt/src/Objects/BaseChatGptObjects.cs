/*
 * Describes one chat completion record as read from and written to XML: its messages, the
 * responses and errors filled in after processing, and per-record options that override the
 * container and task settings.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Quaberia.AI.ChatGpt.Objects
{
    public class Error
    {
        public string Name { get; set; }
        public string Description { get; set; }
    }

    public class ChatCompletion : IChatGptRecord
    {
        [XmlAttribute]
        public string Id { get; set; }

        [XmlArrayItem("Message")]
        public List<ChatCompletionMessage> Messages { get; set; }

        [XmlArrayItem("Response")]
        public List<string> Responses { get; set; }

        public List<Error> Errors { get; set; }

        public ChatCompletionOptions Options { get; set; } = new ChatCompletionOptions();

        public bool HasPrompt => Messages?.Any(x => x.Role == ChatCompletionMessageRoleType.System) ?? false;
        /// <summary>
        /// Throws when there is no System message, so callers check HasPrompt first.
        /// </summary>
        public string GetPrompt => Messages.First(x => x.Role == ChatCompletionMessageRoleType.System).Content;
    }
}
