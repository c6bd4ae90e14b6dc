/*
 * Holds a JSON field's items as a list; IsArray records whether they arrived as an array.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Quaberia.SAAS.DPD.APIClient.Objects
{
    public class ArrayOrSingle<T>
    {
        public List<T> Values { get; set; }

        [JsonIgnore]
        [XmlAttribute]
        public bool IsArray { get; set; }
    }
}
