/*
 * A node in the additional-data tree whose Data lists Object and Value items as its allowed XML
 * elements. The constructor starts Data empty. XML writes Data only when it has entries, and JSON
 * skips it.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace Quaberia.VelriRen.Objects.Rest.AdditionalData
{
    [Serializable]
    public class Array : BaseAdditionalData, IAdditionalValueCollection
    {
        public Array()
        {
            Data = new List<BaseAdditionalData>();
        }

        [JsonIgnore]
        [XmlArrayItem("Object", typeof(Object))]
        [XmlArrayItem("Value", typeof(AdditionalDataValue))]
        public List<BaseAdditionalData> Data { get; set; }

        public virtual bool ShouldSerializeData()
        {
            return Data != null && Data.Count > 0;
        }
    }
}
