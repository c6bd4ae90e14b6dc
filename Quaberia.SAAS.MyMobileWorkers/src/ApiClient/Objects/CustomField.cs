/*
 * Holds a named custom value from a record's extra JSON, with text in value or an object's members
 * in fields. Both are left out of serialized output when empty, and XML writes each field as a
 * "field" element.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Quaberia.SAAS.MyMobileWorkers.ApiClient.Objects
{
    public class CustomField
    {
        public CustomField()
        {
            fields = new List<Field>();
        }

        public string name { get; set; }

        public string value { get; set; }

        public bool ShouldSerializevalue()
        {
            return !string.IsNullOrEmpty(value);
        }

        [XmlArrayItem("field")]
        public List<Field> fields { get; set; }

        public bool ShouldSerializefields()
        {
            return fields != null && fields.Count > 0;
        }
    }
}
