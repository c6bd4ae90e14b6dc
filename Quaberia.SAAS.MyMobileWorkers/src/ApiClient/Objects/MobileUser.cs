/*
 * Holds a mobile user with a username, email, colour and registration number. The constructor
 * makes CustomFields an empty list, which its ShouldSerialize check still leaves out of output.
 * Job writes a nested mobile user only when username is non-empty, and JSON members that match no
 * property go to Extras.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Quaberia.SAAS.MyMobileWorkers.ApiClient.Interfaces;

namespace Quaberia.SAAS.MyMobileWorkers.ApiClient.Objects
{
    public class MobileUser: IDownloadObject
    {
        public MobileUser()
        {
            CustomFields = new List<CustomField>();
        }
        public string username { get; set; }
        public string email { get; set; }
        public string color { get; set; }
        public string engineer_registration_number { get; set; }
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
