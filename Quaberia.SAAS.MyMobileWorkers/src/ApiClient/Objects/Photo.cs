/*
 * Holds a photo downloaded with a record, with its file, type and annotation. JSON members with no
 * matching property gather in Extras, which the client's Map turns into CustomFields. Extras is
 * kept out of XML, and CustomFields is omitted from output when it is null or empty.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using Quaberia.SAAS.MyMobileWorkers.ApiClient.Interfaces;
using System.Xml.Serialization;

namespace Quaberia.SAAS.MyMobileWorkers.ApiClient.Objects
{
    public class Photo : IDownloadObject
    {
        public string annotation { get; set; }

        public string file { get; set; }

        public string created_at { get; set; }

        public string jobNumber { get; set; }

        public string linkedUUID { get; set; }

        public string photoType { get; set; }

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
