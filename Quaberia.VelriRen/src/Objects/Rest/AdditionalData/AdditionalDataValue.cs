/*
 * A named text leaf in the additional-data tree; XML writes Value as element text, and JSON skips
 * it.
 */
using System;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace Quaberia.VelriRen.Objects.Rest.AdditionalData
{
    [Serializable]
    [XmlType("Value")]
    public class AdditionalDataValue : BaseAdditionalData
    {
        [JsonIgnore]
        [XmlText]
        public string Value { get; set; }
    }
}
