/*
 * Holds one member of a custom JSON object, as MyMobileWorkersApiClient.MapJObject builds it: a
 * name with either text in value or nested objects in CustomFields. Both constructors create
 * CustomFields, which ShouldSerializeCustomFields needs because it does not test for null.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Quaberia.SAAS.MyMobileWorkers.ApiClient.Objects
{
    public class Field
    {
        public Field()
        {
            CustomFields = new List<CustomField>();
        }

        public Field(string n, string v)
        {
            CustomFields = new List<CustomField>();
            this.name = n;
            this.value = v;
        }

        public string name { get; set; }
        public string value { get; set; }

        public List<CustomField> CustomFields { get; set; }

        public bool ShouldSerializeCustomFields()
        {
            return CustomFields.Count > 0 ? true : false;
        }
        
        [JsonExtensionData]
        [XmlIgnore()]
        public IDictionary<string, Newtonsoft.Json.Linq.JToken> Extras { get; set; }
    }
}
