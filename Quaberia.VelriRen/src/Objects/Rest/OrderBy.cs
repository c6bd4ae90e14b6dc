/*
 * Gives a lookup its sort order as fieldName and direction attributes on an orderBy XML element;
 * JSON ignores both.
 */
using Newtonsoft.Json;
using System.Xml.Serialization;

namespace Quaberia.VelriRen.Objects.Rest
{
    [XmlType("orderBy")]
    public class OrderBy
    {
        [JsonIgnore, XmlAttribute("fieldName")]
        public virtual string FieldName { get; set; }

        [JsonIgnore, XmlAttribute("direction")]
        public virtual OrderByDirectionEnum Direction { get; set; }
    }
}
