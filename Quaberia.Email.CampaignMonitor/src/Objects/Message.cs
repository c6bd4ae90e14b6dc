/*
 * A serializable note with a description and a Warning or Error severity.
 */
using System;

namespace Quaberia.Email.CampaignMonitor.Objects
{
    [Serializable()]
    public class Message
    {
        public string Description { get; set; }
        public MessageType Type { get; set; }

        public enum MessageType
        {
            Warning,
            Error
        }
    }
}
