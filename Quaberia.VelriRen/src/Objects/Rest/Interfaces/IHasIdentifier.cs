/*
 * Record identity: a nullable id marked ReadOnly, and an externalId that [JsonIgnore] keeps out of
 * JSON.
 */
using Newtonsoft.Json;
using System.Xml.Serialization;
using Quaberia.VelriRen.Objects.Rest.Attributes;

namespace Quaberia.VelriRen.Objects.Rest.Interfaces
{
    public interface IHasIdentifier
    {
        [ReadOnly]
        int? id { get; set; }
        [JsonIgnore]
        string externalId { get; set; }
    }
}
