/*
 * Holds a part used on a job, with its name, code, quantity and uuid kept as strings. Custom
 * fields are written only when the list has entries. JSON members that match no property are kept
 * in Extras.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Quaberia.SAAS.MyMobileWorkers.ApiClient.Interfaces;

namespace Quaberia.SAAS.MyMobileWorkers.ApiClient.Objects
{
    public class Part: IDownloadObject
    {
        public string name { get; set; }
        public string description { get; set; }
        public string code { get; set; }
        public string created_at { get; set; }
        public string quantity { get; set; }
        public string uuid { get; set; }
        public List<CustomField> CustomFields { get; set; }

        public bool ShouldSerializeCustomFields()
        {
            return CustomFields != null && CustomFields.Count > 0;
        }

        [XmlIgnore]
        [JsonExtensionData]
        public IDictionary<string, JToken> Extras { get; set; }
    }
}
