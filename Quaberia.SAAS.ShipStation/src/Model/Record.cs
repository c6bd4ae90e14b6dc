using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Quaberia.SAAS.ShipStation.Model
{
    /// <summary>
    /// Base of the records exchanged with ShipStation. Each record type maps Id to its own key
    /// (e.g. "orderId"); ExternalId and Messages belong to the workflow and are never sent.
    /// </summary>
    [Serializable]
    public abstract class Record
    {
        /// <summary>
        /// Gets or Sets Id
        /// </summary>
        public virtual int? Id { get; set; }

        /// <summary>
        /// Gets or Sets ExternalId
        /// </summary>
        [JsonIgnore]
        public string ExternalId { get; set; }

        /// <summary>
        /// Gets or Sets Messages
        /// </summary>
        [JsonIgnore]
        public List<Message> Messages { get; set; } = new List<Message>();
    }

    /// <summary>
    /// A message about a record, written with it to the fail file.
    /// </summary>
    [Serializable]
    public class Message
    {
        public MessageTypeEnum Type { get; set; }

        public string Field { get; set; }

        public string Text { get; set; }
    }
}
