/*
 * Holds one activity record read from the API, with its location, accuracy and timing values kept
 * as raw strings. Custom fields are written only when the list has entries. JSON members that
 * match no property are kept in Extras, so they survive a round trip.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Quaberia.SAAS.MyMobileWorkers.ApiClient.Interfaces;

namespace Quaberia.SAAS.MyMobileWorkers.ApiClient.Objects
{
    public class Activity: IDownloadObject
    {
        public string type { get; set; }
        public string provider { get; set; }
        public string created_at { get; set; }
        public string lat { get; set; }
        public string lng { get; set; }
        public string accuracy { get; set; }
        public string fix_time { get; set; }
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
