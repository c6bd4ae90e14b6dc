/*
 * Shapes one chat message for XmlSerializer, with Id and Role as attributes and Content as element
 * text.
 */
using System.Xml.Serialization;

namespace Quaberia.AI.ChatGpt.Objects
{
    public class ChatCompletionMessage
    {
        [XmlAttribute]
        public string Id { get; set; }

        [XmlText]
        public string Content { get; set; }

        /// <summary>
        /// Role stays User when unset or missing from the XML.
        /// </summary>
        [XmlAttribute]
        public ChatCompletionMessageRoleType Role { get; set; } = ChatCompletionMessageRoleType.User;
    }
}
