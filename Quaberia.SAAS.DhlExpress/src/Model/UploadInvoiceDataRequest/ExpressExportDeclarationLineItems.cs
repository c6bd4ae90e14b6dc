using System.Xml.Serialization;
using System.Collections.Generic;
using RestSharp;
using Newtonsoft.Json;

namespace Quaberia.SAAS.DhlExpress.Model.UploadInvoiceDataRequest {
    /// <summary>
    /// One customs line item. Number is an int, unlike the decimal number on landed-cost items.
    /// Quantity and Weight are nested objects, not bare numbers, so each must be created before its
    /// values are set. Price is per item and is not multiplied by Quantity anywhere here.
    /// CommodityCodes and CustomsDocuments reuse the create-shipment request types.
    /// </summary>
    public class ExpressExportDeclarationLineItems {
        /// <summary>
        /// Gets or Sets ExportReasonType
        /// </summary>
        [JsonProperty("exportReasonType")]
        public ExportReasonTypeEnum? ExportReasonType { get; set; }

        /// <summary>
        /// Line item number
        /// </summary>
        /// <value>Line item number</value>
        [JsonProperty("number")]
        public int? Number { get; set; }

        /// <summary>
        /// Gets or Sets Description
        /// </summary>
        [JsonProperty("description")]
        public string Description { get; set; }

        /// <summary>
        /// Gets or Sets Price
        /// </summary>
        [JsonProperty("price")]
        public decimal? Price { get; set; }

        /// <summary>
        /// Gets or Sets Quantity
        /// </summary>
        [JsonProperty("quantity")]
        public ExportDeclarationQuantity Quantity { get; set; }

        /// <summary>
        /// Gets or Sets CommodityCodes
        /// </summary>
        [JsonProperty("commodityCodes")]
        [XmlArrayItem("CommodityCode")]
        public List<Quaberia.SAAS.DhlExpress.Model.CreateShipmentRequest.ContentExportDeclarationCommodityCode> CommodityCodes { get; set; }

        /// <summary>
        /// Gets or Sets ManufacturerCountry
        /// </summary>
        [JsonProperty("manufacturerCountry")]
        public string ManufacturerCountry { get; set; }

        /// <summary>
        /// Gets or Sets Weight
        /// </summary>
        [JsonProperty("weight")]
        public ExportDeclarationWeight Weight { get; set; }

        /// <summary>
        /// Gets or Sets IsTaxesPaid
        /// </summary>
        [JsonProperty("isTaxesPaid")]
        public bool? IsTaxesPaid { get; set; }

        /// <summary>
        /// Gets or Sets CustomerReferences
        /// </summary>
        [JsonProperty("customerReferences")]
        [XmlArrayItem("CustomerReference")]
        public List<ExportDeclarationCustomerReferences> CustomerReferences { get; set; }

        /// <summary>
        /// Gets or Sets CustomsDocuments
        /// </summary>
        [JsonProperty("customsDocuments")]
        [XmlArrayItem("CustomsDocument")]
        public List<Quaberia.SAAS.DhlExpress.Model.CreateShipmentRequest.ContentExportDeclarationCustomsDocument> CustomsDocuments { get; set; }
    }
}
