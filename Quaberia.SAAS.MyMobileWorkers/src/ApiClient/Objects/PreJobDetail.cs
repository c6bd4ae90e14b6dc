/*
 * Carries invoice and purchase-order numbers for a downloaded record. Other JSON members land in
 * Extras, and the client's Map turns them into CustomFields, which are omitted from output when
 * null or empty.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Xml.Serialization;
using Quaberia.SAAS.MyMobileWorkers.ApiClient.Interfaces;

namespace Quaberia.SAAS.MyMobileWorkers.ApiClient.Objects
{
    public class PreJobDetail : IDownloadObject
    {
        public string invoice_number { get; set; }
        public string po_no { get; set; }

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
