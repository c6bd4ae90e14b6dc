/*
 * Holds a route record that extends BaseMyMobileWorkersObject and is also downloadable. Its JSON
 * members with no matching property fill Extras, which the client's Map converts to CustomFields,
 * and those are omitted from output when null or empty.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using Quaberia.SAAS.MyMobileWorkers.ApiClient.Interfaces;
using System.Xml.Serialization;

namespace Quaberia.SAAS.MyMobileWorkers.ApiClient.Objects
{
    public class Route : BaseMyMobileWorkersObject, IDownloadObject
    {
        public string route_code { get; set; }

        public string route_limit { get; set; }

        public string route_name { get; set; }

        public List<CustomField> CustomFields { get; set; }

        public bool ShouldSerializeCustomFields()
        {
            return CustomFields != null && CustomFields.Count > 0 ? true : false;
        }

        [JsonExtensionData]
        [XmlIgnore]
        public IDictionary<string, JToken> Extras { get; set; }
    }
}
