/*
 * Holds one checklist question with its answer, notes and failed flag, all as strings. Custom
 * fields are written only when the list is non-null and non-empty. JSON members that match no
 * property are kept in Extras so they survive a round trip.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Quaberia.SAAS.MyMobileWorkers.ApiClient.Interfaces;

namespace Quaberia.SAAS.MyMobileWorkers.ApiClient.Objects
{
    public class ChecklistQuestion: IDownloadObject
    {
        public string type { get; set; }
        public string notes { get; set; }
        public string uuid { get; set; }
        public string answer { get; set; }
        public string question { get; set; }
        public string order_id { get; set; }
        public string failed { get; set; }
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
