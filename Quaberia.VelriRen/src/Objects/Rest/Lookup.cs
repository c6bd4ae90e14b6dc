/*
 * Describes a lookup query for XML only: every member is JsonIgnore, and the type attribute, match
 * list and orderBy element make up its XML shape.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using System.Xml.Serialization;

namespace Quaberia.VelriRen.Objects.Rest
{
    [Serializable]
    [XmlType("lookup")]
    public class Lookup
    {
        [JsonIgnore, XmlArray("matches"), XmlArrayItem("match")]
        public List<Match> Matches { get; set; }

        [JsonIgnore, XmlElement("orderBy")]
        public OrderBy OrderBy { get; set; }

        [JsonIgnore, XmlAttribute("type")]
        public LookupTypeEnum Type { get; set; }
    }
}
