/*
 * Holds one captured signature with its signee, type and name as strings. Job writes its
 * signatures list only when the list has entries. Each signature's custom fields appear only when
 * present, and JSON members with no matching property are kept in Extras.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Quaberia.SAAS.MyMobileWorkers.ApiClient.Interfaces;

namespace Quaberia.SAAS.MyMobileWorkers.ApiClient.Objects
{
    public class Signature : IDownloadObject
    {
        public string signature { get; set; }
        public string created_at { get; set; }
        public string signee { get; set; }
        public string signature_type { get; set; }
        public string signature_name { get; set; }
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
