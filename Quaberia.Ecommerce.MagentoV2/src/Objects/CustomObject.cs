/*
 * Holds a typed list of extra entries that XML writes as CustomArray, CustomObject or CustomValue
 * elements, chosen by each entry's runtime type, while JSON leaves the list out.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Quaberia.Ecommerce.MagentoV2.Interfaces;
namespace Quaberia.Ecommerce.MagentoV2.Objects
{
    [Serializable]
    public class CustomObject : BaseCustomEntry, ICustomValueCollection
    {
        public CustomObject()
        {
            CustomValues = new List<BaseCustomEntry>();
        }

        [JsonIgnore]
        [XmlArrayItem("CustomArray", typeof(CustomArray))]
        [XmlArrayItem("CustomObject", typeof(CustomObject))]
        [XmlArrayItem("CustomValue", typeof(CustomValue))]
        public List<BaseCustomEntry> CustomValues { get; set; }

        /// <summary>
        /// XmlSerializer finds this by name and omits the list when it is null or empty; subclasses
        /// may override it.
        /// </summary>
        public virtual bool ShouldSerializeCustomValues()
        {
            return CustomValues != null && CustomValues.Count > 0;
        }
    }
}
