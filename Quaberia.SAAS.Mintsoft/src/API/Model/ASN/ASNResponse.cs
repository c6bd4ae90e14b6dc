/*
 * Response record whose JSON ID lands in ASNID; the overriding ID reads it back and is itself
 * excluded from JSON and XML.
 */
using Newtonsoft.Json;
using System.Xml.Serialization;
using Quaberia.SAAS.Mintsoft.API.Model;

namespace Quaberia.SAAS.Mintsoft.API.Model.ASN
{
    public class ASNResponse : BaseMintsoftResponseObject
    {
        [JsonIgnore]
        [XmlIgnore]
        public override long? ID => ASNID;

        [JsonProperty("ID")]
        public long? ASNID { get; set; }

        [JsonProperty("AllocatedFromReplen")]
        public bool? AllocatedFromReplenishment { get; set; }
    }
}
