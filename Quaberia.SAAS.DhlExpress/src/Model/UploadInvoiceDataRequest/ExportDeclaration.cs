using System.Xml.Serialization;
using System.Collections.Generic;
using RestSharp;
using Newtonsoft.Json;

namespace Quaberia.SAAS.DhlExpress.Model.UploadInvoiceDataRequest {
    /// <summary>
    /// One export declaration inside the invoice data upload. Exporter and CustomsDocuments reuse
    /// the types from the create-shipment request namespace, so changing those types also changes
    /// this payload. Its enum properties are nullable and are left null when unset. The
    /// XmlArrayItem names affect XML output only, never JSON. AdditionalCharges entries require
    /// TypeCode, since it is not nullable.
    /// </summary>
    public class ExportDeclaration {
        /// <summary>
        /// Gets or Sets ExportReasonType
        /// </summary>
        [JsonProperty("exportReasonType")]
        public ExportReasonTypeEnum? ExportReasonType { get; set; }

        /// <summary>
        /// Gets or Sets ShipmentType
        /// </summary>
        [JsonProperty("shipmentType")]
        public ShipmentTypeEnum? ShipmentType { get; set; }

        /// <summary>
        /// Gets or Sets Incoterm
        /// </summary>
        [JsonProperty("incoterm")]
        public IncotermEnum? Incoterm { get; set; }

        /// <summary>
        /// Gets or Sets LineItems
        /// </summary>
        [JsonProperty("lineItems")]
        [XmlArrayItem("LineItem")]
        public List<ExpressExportDeclarationLineItems> LineItems { get; set; }

        /// <summary>
        /// Gets or Sets Invoice
        /// </summary>
        [JsonProperty("invoice")]
        public ExportDeclarationInvoice Invoice { get; set; }

        /// <summary>
        /// Gets or Sets Remarks
        /// </summary>
        [JsonProperty("remarks")]
        [XmlArrayItem("Remark")]
        public List<ExportDeclarationRemarks> Remarks { get; set; }

        /// <summary>
        /// At line item level declaration. Applies mainly to US exports
        /// </summary>
        /// <value>At line item level declaration. Applies mainly to US exports</value>
        [JsonProperty("additionalCharges")]
        [XmlArrayItem("AdditionalCharge")]
        public List<ExportDeclarationAdditionalCharges> AdditionalCharges { get; set; }

        /// <summary>
        /// Gets or Sets PlaceOfIncoterm
        /// </summary>
        [JsonProperty("placeOfIncoterm")]
        public string PlaceOfIncoterm { get; set; }

        /// <summary>
        /// Gets or Sets RecipientReference
        /// </summary>
        [JsonProperty("recipientReference")]
        public string RecipientReference { get; set; }

        /// <summary>
        /// Gets or Sets Exporter
        /// </summary>
        [JsonProperty("exporter")]
        public Quaberia.SAAS.DhlExpress.Model.CreateShipmentRequest.ContentExportDeclarationExporter Exporter { get; set; }

        /// <summary>
        /// Gets or Sets CustomsDocuments
        /// </summary>
        [JsonProperty("customsDocuments")]
        [XmlArrayItem("CustomsDocument")]
        public List<Quaberia.SAAS.DhlExpress.Model.CreateShipmentRequest.ContentExportDeclarationCustomsDocument> CustomsDocuments { get; set; }
    }
}
