/*
 * Root of the additional-data tree: each node has an optional Name, written as an XML attribute
 * only when non-empty and never to JSON.
 */
using System;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace Quaberia.VelriRen.Objects.Rest.AdditionalData
{
    [Serializable]
    public abstract class BaseAdditionalData
    {
        [JsonIgnore]
        [XmlAttribute("Name")]
        public string AdditionalDataName { get; set; }

        public virtual bool ShouldSerializeAdditionalDataName()
        {
            return !string.IsNullOrEmpty(AdditionalDataName);
        }
    }
}
