using System;
using System.Xml.Serialization;
using RestSharp;
using Newtonsoft.Json;

namespace Quaberia.SAAS.DhlExpress.Model.DocumentImageResponse {
    /// <summary>
    /// One returned document image. The summary on Function lists its expected values, but
    /// FunctionEnum is declared outside this class, so those codes are not confirmed here. TypeCode
    /// and EncodingFormat are free strings. Content is kept in encoded form; nothing here decodes
    /// it.
    /// </summary>
    public class DocumentImageResponseDocuments {
        /// <summary>
        /// The type of image. Expected values: INV - invoice, PNV - pro forma invoice, COO - certificate of origin, CIN - commercial invoice, DCL - declaration, AWB - airway bill, NAF - NAFTA certificate.
        /// </summary>
        /// <value>The type of image. Expected values: INV - invoice, PNV - pro forma invoice, COO - certificate of origin, CIN - commercial invoice, DCL - declaration, AWB - airway bill, NAF - NAFTA certificate.</value>
        [JsonProperty("function")]
        public FunctionEnum? Function { get; set; }

        /// <summary>
        /// Gets or Sets ShipmentTrackingNumber
        /// </summary>
        [JsonProperty("shipmentTrackingNumber")]
        public string ShipmentTrackingNumber { get; set; }

        /// <summary>
        /// Gets or Sets TypeCode
        /// </summary>
        [JsonProperty("typeCode")]
        public string TypeCode { get; set; }

        /// <summary>
        /// Gets or Sets EncodingFormat
        /// </summary>
        [JsonProperty("encodingFormat")]
        public string EncodingFormat { get; set; }

        /// <summary>
        /// Gets or Sets Content
        /// </summary>
        [JsonProperty("content")]
        public string Content { get; set; }
    }
}
