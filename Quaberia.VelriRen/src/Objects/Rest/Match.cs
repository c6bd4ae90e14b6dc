/*
 * One condition in a lookup, written as XML attributes for field name, comparison, value type and
 * a single value; the members are virtual, so subclasses can override them.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Xml.Serialization;

namespace Quaberia.VelriRen.Objects.Rest
{
    [Serializable]
    [XmlType("match")]
    public class Match
    {
        [JsonIgnore, XmlAttribute("type")]
        public virtual MatchTypeEnum Type { get; set; }

        [JsonIgnore, XmlAttribute("fieldName")]
        public virtual string FieldName { get; set; }

        [JsonIgnore, XmlAttribute("comparison")]
        public virtual ComparisonEnum Comparison { get; set; }

        [JsonIgnore, XmlAttribute("valueType")]
        public virtual ValueTypeEnum ValueType { get; set; }

        [JsonIgnore, XmlAttribute("value")]
        public virtual string Value { get; set; }

        /// <summary>
        /// Several values are written as a values element holding one value element each, next to
        /// the single value attribute.
        /// </summary>
        [JsonIgnore, XmlArray("values"), XmlArrayItem("value")]
        public virtual List<string> Values { get; set; }
    }
}
