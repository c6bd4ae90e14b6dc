using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using RestSharp;
using Newtonsoft.Json;

namespace Quaberia.SAAS.DhlExpress.Model.UploadInvoiceDataRequest {
    /// <summary>
    /// Buyer party block. It is structurally identical to the seller, importer, exporter and
    /// ultimate consignee types, so a change here must be repeated in each of them to keep them
    /// aligned.
    /// </summary>
    public class UploadInvoiceDataRequestCustomerDetailsBuyerDetails {
        /// <summary>
        /// Gets or Sets TypeCode
        /// </summary>
        [JsonProperty("typeCode")]
        public BusinessPartyTypeCodeEnum? TypeCode { get; set; }

        /// <summary>
        /// Gets or Sets PostalAddress
        /// </summary>
        [JsonProperty("postalAddress")]
        public Address PostalAddress { get; set; }

        /// <summary>
        /// Gets or Sets ContactInformation
        /// </summary>
        [JsonProperty("contactInformation")]
        public Contact ContactInformation { get; set; }

        /// <summary>
        /// Gets or Sets RegistrationNumbers
        /// </summary>
        [JsonProperty("registrationNumbers")]
        public List<RegistrationNumber> RegistrationNumbers { get; set; }
    }
}
