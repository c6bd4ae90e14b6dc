using System;
using Newtonsoft.Json;
using System.Xml.Serialization;

namespace Quaberia.Ecommerce.MagentoV2.Objects
{
    /// <summary>
    /// Base for named entries inside custom arrays. The Name is for XML only.
    /// </summary>
    [Serializable()]
    public abstract class BaseCustomEntry
    {
        /// <summary>
        /// Written as an XML attribute and never sent as JSON.
        /// </summary>
        [JsonIgnore]
        [XmlAttribute]
        public string Name { get; set; }

        /// <summary>
        /// Determines whether the Name for the custom entry should be serialized
        /// </summary>
        /// <returns></returns>
        public virtual bool ShouldSerializeName()
        {
            // A null or empty Name is left out of the XML instead of being written as an empty
            // attribute.
            return !String.IsNullOrEmpty(Name);
        }
    }
}
