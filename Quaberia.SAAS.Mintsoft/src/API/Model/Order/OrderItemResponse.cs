/*
 * Response line whose JSON ID fills the non-nullable OrderItemID, so a missing ID reads back as 0
 * through ID.
 */
using Newtonsoft.Json;
using System.Xml.Serialization;

namespace Quaberia.SAAS.Mintsoft.API.Model.Order
{
    public class OrderItemResponse : BaseMintsoftResponseObject
    {
        [JsonIgnore]
        [XmlIgnore]
        public override long? ID => OrderItemID;

        [JsonProperty("ID")]
        public long OrderItemID { get; set; }

        public string SKU { get; set; }
    }
}
