/*
 * Holds a customer record for upload and download, with a CustomerResponse that receives the
 * upload outcome. The constructor creates Response but not CustomFields, so CustomFields stays
 * null until it is assigned, and its ShouldSerialize check treats null the same as empty. Job
 * writes a nested customer only when its name is non-empty, so the default Customer that Job's
 * constructor creates is left out.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Quaberia.SAAS.MyMobileWorkers.ApiClient.Interfaces;
using Quaberia.SAAS.MyMobileWorkers.ApiClient.Objects.ResponseObjects;

namespace Quaberia.SAAS.MyMobileWorkers.ApiClient.Objects
{
    public class Customer: BaseMyMobileWorkersObject, IUploadObject<CustomerResponse>, IDownloadObject
    {
        public Customer()
        {
            Response = new CustomerResponse();
        }

        public string name { get; set; }
        public string created_at { get; set; }
        public string contact_name { get; set; }
        public string address_1 { get; set; }
        public string address_2 { get; set; }
        public string address_3 { get; set; }
        public string address_4 { get; set; }
        public string postcode { get; set; }
        public string contact_number { get; set; }
        public string sic_code { get; set; }
        public string contact_email { get; set; }
        public CustomerResponse Response { get; set; }

        /// <summary>
        /// The JsonIgnore attribute stops this computed flag from appearing as its own JSON member.
        /// </summary>
        [JsonIgnore]
        public bool ShouldSerializeResponse { get { return Response != null; } }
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
