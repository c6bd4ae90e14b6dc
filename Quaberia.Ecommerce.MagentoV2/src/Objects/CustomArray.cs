/*
 * A named entry holding a list of child custom entries, which XML writes element by element while
 * JSON ignores the list.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Xml.Serialization;
using Quaberia.Ecommerce.MagentoV2.Interfaces;

namespace Quaberia.Ecommerce.MagentoV2.Objects
{
    [Serializable()]
    public class CustomArray : BaseCustomEntry, ICustomValueCollection
    {
        public CustomArray()
        {
            CustomValues = new List<BaseCustomEntry>();
        }

        /// <summary>
        /// XML writes each entry as a CustomObject or CustomValue element according to its runtime
        /// type; these two are the only types mapped here.
        /// </summary>
        [JsonIgnore]
        [XmlArrayItem(typeof(CustomObject), ElementName = "CustomObject")]
        [XmlArrayItem(typeof(CustomValue), ElementName = "CustomValue")]
        public List<BaseCustomEntry> CustomValues { get; set; }

        public virtual bool ShouldSerializeCustomValues()
        {
            // A null or empty list is left out of the XML.
            return CustomValues != null && CustomValues.Count > 0;
        }
    }
}
