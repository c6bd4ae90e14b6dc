/*
 * A node in the additional-data tree whose children may be Array, Object or Value elements, while
 * Array lists no nested Array. Data starts as an empty list and is written to XML only when it has
 * entries.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace Quaberia.VelriRen.Objects.Rest.AdditionalData
{
    [Serializable]
    public class Object : BaseAdditionalData, IAdditionalValueCollection
    {
        public Object()
        {
            Data = new List<BaseAdditionalData>();
        }

        [JsonIgnore]
        [XmlArrayItem("Array", typeof (Array))]
        [XmlArrayItem("Object", typeof(Object))]
        [XmlArrayItem("Value", typeof(AdditionalDataValue))]
        public List<BaseAdditionalData> Data { get; set; }

        public virtual bool ShouldSerializeData()
        {
            return Data != null && Data.Count > 0;
        }
    }
}
