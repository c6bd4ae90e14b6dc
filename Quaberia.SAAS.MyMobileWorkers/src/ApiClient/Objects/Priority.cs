/*
 * Holds a job priority's name and colour. Job writes a nested priority only when priority_name is
 * non-empty. Custom fields appear only when present, and JSON members with no matching property
 * are kept in Extras.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Quaberia.SAAS.MyMobileWorkers.ApiClient.Interfaces;

namespace Quaberia.SAAS.MyMobileWorkers.ApiClient.Objects
{
    public class Priority: IDownloadObject
    {
        public string priority_name { get; set; }
        public string colour { get; set; }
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
