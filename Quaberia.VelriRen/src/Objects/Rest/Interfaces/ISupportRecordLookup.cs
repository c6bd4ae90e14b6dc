/*
 * Exposes Lookup entries, written to XML as lookup items inside a lookups element and left out of
 * JSON.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Quaberia.VelriRen.Objects.Rest.Interfaces
{
    public interface ISupportRecordLookup
    {
        [JsonIgnore]
        [XmlArray("lookups")]
        [XmlArrayItem("lookup")]
        List<Lookup> Lookups { get; set; }
    }
}
