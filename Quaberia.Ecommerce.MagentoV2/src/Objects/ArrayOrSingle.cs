/*
 * Wraps a list of values with an is_array flag that XML writes as an attribute and JSON skips.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Xml.Serialization;

namespace Quaberia.Ecommerce.MagentoV2.Objects
{
    [Serializable]
    public class ArrayOrSingle<T>
    {
        public List<T> values { get; set; }

        [JsonIgnore]
        [XmlAttribute]
        public bool is_array { get; set; }
    }
}
