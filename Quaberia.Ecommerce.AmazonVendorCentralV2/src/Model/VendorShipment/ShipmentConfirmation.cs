using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace Quaberia.Ecommerce.AmazonVendorCentralV2.Model.VendorShipment
{
    /// <summary>
    /// A retail procurement shipment confirmation of the v1 shipping API: the shipment, its parties,
    /// the items shipped and the cartons they travel in.
    /// </summary>
    public class ShipmentConfirmation : BaseAmazonVendorCentralObject
    {
        [JsonProperty("shipmentIdentifier")]
        public string ShipmentIdentifier { get; set; }

        /// <summary>
        /// Original or Replace.
        /// </summary>
        [JsonProperty("shipmentConfirmationType")]
        public string ShipmentConfirmationType { get; set; }

        [JsonProperty("shipmentType")]
        public string ShipmentType { get; set; }

        [JsonProperty("shipmentStructure")]
        public string ShipmentStructure { get; set; }

        [JsonProperty("shipmentConfirmationDate")]
        public DateTime? ShipmentConfirmationDate { get; set; }

        [JsonProperty("shippedDate")]
        public DateTime? ShippedDate { get; set; }

        [JsonProperty("estimatedDeliveryDate")]
        public DateTime? EstimatedDeliveryDate { get; set; }

        [JsonProperty("sellingParty")]
        public PartyIdentification SellingParty { get; set; }

        [JsonProperty("shipFromParty")]
        public PartyIdentification ShipFromParty { get; set; }

        [JsonProperty("shipToParty")]
        public PartyIdentification ShipToParty { get; set; }

        [JsonProperty("shippedItems")]
        [XmlArrayItem("Item")]
        public List<Item> ShippedItems { get; set; }

        [JsonProperty("cartons")]
        [XmlArrayItem("Carton")]
        public List<Carton> Cartons { get; set; }
    }

    /// <summary>
    /// One item shipped.
    /// </summary>
    public class Item
    {
        [JsonProperty("itemSequenceNumber")]
        public string ItemSequenceNumber { get; set; }

        [JsonProperty("amazonProductIdentifier")]
        public string AmazonProductIdentifier { get; set; }

        [JsonProperty("vendorProductIdentifier")]
        public string VendorProductIdentifier { get; set; }

        [JsonProperty("shippedQuantity")]
        public ItemQuantity ShippedQuantity { get; set; }

        [JsonProperty("itemDetails")]
        public ItemDetails ItemDetails { get; set; }
    }

    public class ItemDetails
    {
        [JsonProperty("purchaseOrderNumber")]
        public string PurchaseOrderNumber { get; set; }

        [JsonProperty("lotNumber")]
        public string LotNumber { get; set; }

        [JsonProperty("expiry")]
        public Expiry Expiry { get; set; }

        [JsonProperty("maximumRetailPrice")]
        public Money MaximumRetailPrice { get; set; }

        [JsonProperty("handlingCode")]
        public string HandlingCode { get; set; }
    }

    public class ContainerIdentification
    {
        /// <summary>
        /// SSCC, AMZNCC, GTIN, BPS or CID.
        /// </summary>
        [JsonProperty("containerIdentificationType")]
        public string ContainerIdentificationType { get; set; }

        [JsonProperty("containerIdentificationNumber")]
        public string ContainerIdentificationNumber { get; set; }
    }

    public class SubmitShipmentConfirmationsRequest
    {
        [JsonProperty("shipmentConfirmations")]
        public List<ShipmentConfirmation> ShipmentConfirmations { get; set; }
    }
}
