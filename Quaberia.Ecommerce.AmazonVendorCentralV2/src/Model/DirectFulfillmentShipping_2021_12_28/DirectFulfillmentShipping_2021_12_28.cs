/*
 * Newtonsoft.Json models for direct-fulfillment shipping, with each property bound to the
 * camel-case key in its JsonProperty attribute. The submit requests wrap lists of items to send:
 * shipment confirmations, shipment status updates and shipping label requests. Confirmations and
 * label requests describe the physical shipment through Container, whose dimensions, weight and
 * packed items nest below it. The list types pair a Pagination object with one page of customer
 * invoices, packing slips or shipping labels. ShippingLabel also carries an XmlSerializer
 * attribute, so its label list can be written as XML as well as JSON.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Quaberia.Ecommerce.AmazonVendorCentralV2.Model.DirectFulfillmentShipping_2021_12_28
{
    public class Container
    {
        /// <summary>
        /// Members start at 1, so an enum default of 0 matches no named value. The property is
        /// nullable, so an absent containerType reads as null rather than 0. No converter attribute
        /// sits on this enum, unlike TaxTypeEnum, so the serializer settings in use decide whether
        /// it is written as a name or a number.
        /// </summary>
        public enum ContainerTypeEnum
        {
            Carton = 1, Pallet = 2
        }

        [JsonProperty("containerType")]
        public ContainerTypeEnum? ContainerType { get; set; }

        [JsonProperty("containerIdentifier")]
        public string ContainerIdentifier { get; set; }

        [JsonProperty("trackingNumber")]
        public string TrackingNumber { get; set; }

        [JsonProperty("manifestId")]
        public string ManifestId { get; set; }

        /// <summary>
        /// The manifest date is kept as a plain string, while ShipmentDetails and
        /// StatusUpdateDetails use DateTime? for their dates, so no date parsing or formatting
        /// happens here.
        /// </summary>
        [JsonProperty("manifestDate")]
        public string ManifestDate { get; set; }

        [JsonProperty("shipMethod")]
        public string ShipMethod{ get; set; }

        [JsonProperty("scacCode")]
        public string ScacCode { get; set; }

        [JsonProperty("carrier")]
        public string Carrier { get; set; }

        /// <summary>
        /// Nullable, so a container without a sequence number is left out of the value rather than
        /// read as 0.
        /// </summary>
        [JsonProperty("containerSequenceNumber")]
        public int? ContainerSequenceNumber { get; set; }

        [JsonProperty("dimensions")]
        public Dimensions Dimensions { get; set; }

        [JsonProperty("weight")]
        public Weight Weight { get; set; }

        /// <summary>
        /// Lists the items inside this container. Each PackedItem can point back to an order line
        /// through the same itemSequenceNumber and product identifier keys that Item uses.
        /// </summary>
        [JsonProperty("packedItems")]
        public List<PackedItem> PackedItems { get; set; }
    }

    /// <summary>
    /// Holds the same parties and containers as ShippingLabelRequest, but has no
    /// purchaseOrderNumber and no BaseAmazonVendorCentralObject base.
    /// </summary>
    public class CreateShippingLabelsRequest     
    {
        [JsonProperty("sellingParty")]
        public PartyIdentification SellingParty { get; set; }

        [JsonProperty("shipFromParty")]
        public PartyIdentification ShipFromParty { get; set; }

        [JsonProperty("containers")]
        public List<Container> Containers { get; set; }
    }

    public class CustomerInvoice
    {
        [JsonProperty("purchaseOrderNumber")]
        public string PurchaseOrderNumber { get; set; }

        [JsonProperty("content")]
        public string Content { get; set; }
    }

    /// <summary>
    /// Holds one page of results. Pagination sits beside the list, in the same way as in
    /// PackingSlipList and ShippingLabelList.
    /// </summary>
    public class CustomerInvoiceList
    {
        [JsonProperty("pagination")]
        public Pagination Pagination { get; set; }

        [JsonProperty("customerInvoices")]
        public List<CustomerInvoice> CustomerInvoices { get; set; }
    }

    public class Dimensions
    {
        /// <summary>
        /// Numbered from 1, like the other enums in this namespace. A null UnitOfMeasure leaves the
        /// length, width and height figures without a unit.
        /// </summary>
        public enum DimensionUnitOfMeasureEnum
        {
            IN = 1, CM = 2
        }

        [JsonProperty("unitOfMeasure")]
        public DimensionUnitOfMeasureEnum? UnitOfMeasure { get; set; }

        /// <summary>
        /// Length, width and height are strings, so a value such as "12.5" passes through as text,
        /// and nothing checks that it is numeric.
        /// </summary>
        [JsonProperty("length")]
        public string Length { get; set; }

        [JsonProperty("width")]
        public string Width { get; set; }

        [JsonProperty("height")]
        public string Height { get; set; }
    }

    /// <summary>
    /// Describes one shipped line of a confirmation. ShippedQuantity is an ItemQuantity object
    /// rather than a bare number.
    /// </summary>
    public class Item
    {
        [JsonProperty("itemSequenceNumber")]
        public int? ItemSequenceNumber { get; set; }

        [JsonProperty("buyerProductIdentifier")]
        public string BuyerProductIdentifier { get; set; }

        [JsonProperty("vendorProductIdentifier")]
        public string VendorProductIdentifier { get; set; }

        [JsonProperty("shippedQuantity")]
        public ItemQuantity ShippedQuantity{ get; set; }
    }

    /// <summary>
    /// Describes one package label. Content carries the label body as a string, and
    /// ShippingLabel.LabelFormat sets its format.
    /// </summary>
    public class LabelData
    {
        [JsonProperty("packageIdentifier")]
        public string PackageIdentifier { get; set; }

        [JsonProperty("trackingNumber")]
        public string TrackingNumber { get; set; }

        [JsonProperty("shipMethod")]
        public string ShipMethod { get; set; }

        [JsonProperty("shipMethodName")]
        public string ShipMethodName { get; set; }

        [JsonProperty("content")]
        public string Content { get; set; }
    }

    /// <summary>
    /// Shares the itemSequenceNumber, buyerProductIdentifier and vendorProductIdentifier keys with
    /// Item, and adds pieceNumber and packedQuantity for contents per container.
    /// </summary>
    public class PackedItem
    {
        [JsonProperty("itemSequenceNumber")]
        public int? ItemSequenceNumber { get; set; }

        [JsonProperty("buyerProductIdentifier")]
        public string BuyerProductIdentifier { get; set; }

        [JsonProperty("pieceNumber")]
        public int? PieceNumber { get; set; }

        [JsonProperty("vendorProductIdentifier")]
        public string VendorProductIdentifier { get; set; }

        [JsonProperty("packedQuantity")]
        public ItemQuantity PackedQuantity { get; set; }
    }

    public class PackingSlip
    {
        [JsonProperty("contentType")]
        public string ContentType { get; set; }

        [JsonProperty("purchaseOrderNumber")]
        public string PurchaseOrderNumber { get; set; }

        [JsonProperty("content")]
        public string Content { get; set; }
    }

    public class PackingSlipList
    {
        [JsonProperty("pagination")]
        public Pagination Pagination { get; set; }

        [JsonProperty("packingSlips")]
        public List<PackingSlip> PackingSlips { get; set; }
    }

    /// <summary>
    /// Derives from BaseAmazonVendorCentralObject. Shipment-level data sits in ShipmentDetails,
    /// while the item and container lists hang directly off the confirmation.
    /// </summary>
    public class ShipmentConfirmation : BaseAmazonVendorCentralObject
    {
        [JsonProperty("purchaseOrderNumber")]
        public string PurchaseOrderNumber { get; set; }

        [JsonProperty("shipmentDetails")]
        public ShipmentDetails ShipmentDetails { get; set; }

        [JsonProperty("sellingParty")]
        public PartyIdentification SellingParty { get; set; }

        [JsonProperty("shipFromParty")]
        public PartyIdentification ShipFromParty { get; set; }

        [JsonProperty("items")]
        public List<Item> Items { get; set; }

        [JsonProperty("containers")]
        public List<Container> Containers { get; set; }
    }

    public class ShipmentDetails
    {
        /// <summary>
        /// SHIPPED is 1 and FLOORDENIAL is 2. An unset ShipmentStatus stays null.
        /// </summary>
        public enum ShipmentStatusEnum
        {
            SHIPPED = 1, FLOORDENIAL = 2
        }

        [JsonProperty("shipmentStatus")]
        public ShipmentStatusEnum? ShipmentStatus { get; set; }

        [JsonProperty("shippedDate")]
        public DateTime? ShippedDate { get; set; }

        [JsonProperty("isPriorityShipment")]
        public bool? IsPriorityShipment { get; set; }

        [JsonProperty("vendorOrderNumber")]
        public string VendorOrderNumber { get; set; }

        [JsonProperty("estimatedDeliveryDate")]
        public DateTime? EstimatedDeliveryDate { get; set; }
    }

    /// <summary>
    /// All three times are nullable, so any of them may be missing on its own.
    /// </summary>
    public class ShipmentSchedule 
    {
        [JsonProperty("estimatedDeliveryDateTime")]
        public DateTime? EstimatedDeliveryDateTime { get; set; }

        [JsonProperty("apptWindowStartDateTime")]
        public DateTime? ApptWindowStartDateTime { get; set; }

        [JsonProperty("apptWindowEndDateTime")]
        public DateTime? ApptWindowEndDateTime { get; set; }
    }

    /// <summary>
    /// Nests its tracking, status and schedule data one level down in StatusUpdateDetails, not on
    /// this type.
    /// </summary>
    public class ShipmentStatusUpdate
    {
        [JsonProperty("purchaseOrderNumber")]
        public string PurchaseOrderNumber { get; set; }

        [JsonProperty("sellingParty")]
        public PartyIdentification SellingParty { get; set; }

        [JsonProperty("shipFromParty")]
        public PartyIdentification ShipFromParty { get; set; }

        [JsonProperty("statusUpdateDetails")]
        public StatusUpdateDetails StatusUpdateDetails { get; set; }
    }

    public class ShippingLabel
    {
        /// <summary>
        /// The trailing comma after ZPL is legal in C# and adds no member.
        /// </summary>
        public enum LabelFormatEnum
        {
            PNG = 1, ZPL = 2,
        }

        [JsonProperty("labelFormat")]
        public LabelFormatEnum? LabelFormat { get; set; }

        [JsonProperty("purchaseOrderNumber")]
        public string PurchaseOrderNumber { get; set; }

        [JsonProperty("sellingParty")]
        public PartyIdentification SellingParty { get; set; }

        [JsonProperty("shipFromParty")]
        public PartyIdentification ShipFromParty { get; set; }

        /// <summary>
        /// The JSON key labelData differs from the member name Labels. Under XmlSerializer,
        /// XmlArrayItem names each list element Label, so two labels come out as two Label elements
        /// inside the Labels element.
        /// </summary>
        [JsonProperty("labelData")]
        [XmlArrayItem("Label")]
        public List<LabelData> Labels { get; set; }
    }

    public class ShippingLabelList
    {
        [JsonProperty("pagination")]
        public Pagination Pagination { get; set; }

        [JsonProperty("shippingLabels")]
        public List<ShippingLabel> ShippingLabels { get; set; }
    }

    /// <summary>
    /// Derives from BaseAmazonVendorCentralObject. It is the element type of
    /// SubmitShippingLabelsRequest.
    /// </summary>
    public class ShippingLabelRequest : BaseAmazonVendorCentralObject
    {
        [JsonProperty("purchaseOrderNumber")]
        public string PurchaseOrderNumber { get; set; }

        [JsonProperty("sellingParty")]
        public PartyIdentification SellingParty { get; set; }

        [JsonProperty("shipFromParty")]
        public PartyIdentification ShipFromParty { get; set; }

        [JsonProperty("containers")]
        public List<Container> Containers { get; set; }
    }

    public class StatusUpdateDetails
    {
        [JsonProperty("trackingNumber")]
        public string TrackingNumber { get; set; }

        [JsonProperty("statusCode")]
        public string StatusCode { get; set; }

        [JsonProperty("reasonCode")]
        public string ReasonCode { get; set; }

        [JsonProperty("statusDateTime")]
        public DateTime? StatusDateTime { get; set; }

        [JsonProperty("statusLocationAddress")]
        public Address StatusLocationAddress { get; set; }

        [JsonProperty("shipmentSchedule")]
        public ShipmentSchedule ShipmentSchedule { get; set; }
    }

    /// <summary>
    /// This type and the two submit types after it have a single list property each, so the request
    /// body is a JSON object with one array key.
    /// </summary>
    public class SubmitShipmentConfirmationsRequest     
    {
        [JsonProperty("shipmentConfirmations")]
        public List<ShipmentConfirmation> ShipmentConfirmations { get; set; }
    }

    public class SubmitShipmentStatusUpdatesRequest     
    {
        [JsonProperty("shipmentStatusUpdates")]
        public List<ShipmentStatusUpdate> ShipmentStatusUpdates { get; set; }
    }

    public class SubmitShippingLabelsRequest     
    {
        [JsonProperty("shippingLabelRequests")]
        public List<ShippingLabelRequest> ShippingLabelRequests { get; set; }
    }
}
