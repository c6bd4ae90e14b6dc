/*
 * Holds a branch record with its name, number and contact details as plain strings. Job writes a
 * nested branch only when its name is non-empty. Within a branch, custom fields are written only
 * when the list has entries, and JSON members with no matching property land in Extras.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Quaberia.SAAS.MyMobileWorkers.ApiClient.Interfaces;

namespace Quaberia.SAAS.MyMobileWorkers.ApiClient.Objects
{
    public class Branch: BaseMyMobileWorkersObject, IDownloadObject
    {
        public string name { get; set; }
        public string number { get; set; }
        public string created_at { get; set; }
        public string contact_name { get; set; }
        public string contact_number { get; set; }
        public string contact_email { get; set; }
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
