/*
 * Holds one file attached to a downloaded record. JSON members with no matching property are
 * collected in Extras, which MyMobileWorkersApiClient.Map turns into CustomFields. Extras is kept
 * out of XML, and ShouldSerializeCustomFields drops CustomFields from output when it is null or
 * empty.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Xml.Serialization;
using Quaberia.SAAS.MyMobileWorkers.ApiClient.Interfaces;

namespace Quaberia.SAAS.MyMobileWorkers.ApiClient.Objects
{
    public class Attachment : IDownloadObject
    {
        public bool available_on_device { get; set; }

        public string comment { get; set; }

        public string created_at { get; set; }

        public bool created_on_device { get; set; }

        public string file { get; set; }

        public string filepath { get; set; }

        public string job_status { get; set; }

        public bool visible_to_customer { get; set; }

        public List<CustomField> CustomFields { get; set; }

        public bool ShouldSerializeCustomFields()
        {
            return CustomFields != null && CustomFields.Count > 0 ? true : false;
        }

        [JsonExtensionData]
        [XmlIgnore]
        public IDictionary<string, Newtonsoft.Json.Linq.JToken> Extras { get; set; }
    }
}
