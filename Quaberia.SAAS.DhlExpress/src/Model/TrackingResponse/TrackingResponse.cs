/*
 * Models the JSON answer to a tracking query as a tree. TrackingResponse holds shipments, each
 * shipment holds pieces, and shipments and pieces each keep their own event list and shipper
 * references. Shipper and receiver have separate postal address and service area classes: the
 * receiver's service area adds facility and inbound sort codes, and the shipper's adds an outbound
 * sort code. Only Shipment derives from BaseDhlExpressObject, and it reports its tracking number
 * as InternalId. Dates, times and statuses stay strings as received.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Quaberia.SAAS.DhlExpress.Model.TrackingResponse
{
    public class TrackingResponse
    {
        [JsonProperty("shipments")]
        public List<Shipment> Shipments { get; set; }
    }

    /// <summary>
    /// Date and Time arrive as separate strings; combining them into one moment is left to the
    /// caller.
    /// </summary>
    public class Event
    {
        [JsonProperty("date")]
        public string Date { get; set; }

        [JsonProperty("time")]
        public string Time { get; set; }

        [JsonProperty("typeCode")]
        public string TypeCode { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        /// <summary>
        /// The singular key "serviceArea" maps to a list of areas for one event.
        /// </summary>
        [JsonProperty("serviceArea")]
        public List<ServiceArea> ServiceAreas { get; set; }

        [JsonProperty("signedBy")]
        public string SignedBy { get; set; }
    }

    /// <summary>
    /// Carries both ShipmentTrackingNumber and its own TrackingNumber. A piece can therefore be
    /// matched to its Shipment by comparing the first with Shipment.ShipmentTrackingNumber.
    /// </summary>
    public class Piece
    {
        [JsonProperty("number")]
        public decimal? Number { get; set; }

        [JsonProperty("typeCode")]
        public string TypeCode { get; set; }

        [JsonProperty("shipmentTrackingNumber")]
        public string ShipmentTrackingNumber { get; set; }

        [JsonProperty("trackingNumber")]
        public string TrackingNumber { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        /// <summary>
        /// Weight, DimensionalWeight and ActualWeight are independent nullable values, and their
        /// unit comes only from the UnitOfMeasurements string.
        /// </summary>
        [JsonProperty("weight")]
        public decimal? Weight { get; set; }

        [JsonProperty("dimensionalWeight")]
        public decimal? DimensionalWeight { get; set; }

        [JsonProperty("actualWeight")]
        public decimal? ActualWeight { get; set; }

        [JsonProperty("dimensions")]
        public Dimensions Dimensions { get; set; }

        [JsonProperty("actualDimensions")]
        public Dimensions ActualDimensions { get; set; }

        [JsonProperty("unitOfMeasurements")]
        public string UnitOfMeasurements { get; set; }

        /// <summary>
        /// Reuses the common Reference type, whose nullable TypeCode may be absent on any entry.
        /// </summary>
        [JsonProperty("shipperReferences")]
        [System.Xml.Serialization.XmlArrayItem("ShipperReference")]
        public List<Reference> ShipperReferences { get; set; }

        [JsonProperty("events")]
        public List<Event> Events { get; set; }
    }

    /// <summary>
    /// Has the same first three members as ShipperDetails, which also adds an AccountNumber.
    /// </summary>
    public class ReceiverDetails
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("postalAddress")]
        public ReceiverDetailsPostalAddress PostalAddress { get; set; }

        [JsonProperty("serviceArea")]
        [System.Xml.Serialization.XmlArrayItem("ServiceArea")]
        public List<ReceiverDetailsServiceArea> ServiceAreas { get; set; }
    }

    /// <summary>
    /// Has the same five keys as ShipperDetailsPostalAddress, but the two are separate types and
    /// cannot be swapped without copying.
    /// </summary>
    public class ReceiverDetailsPostalAddress
    {
        [JsonProperty("cityName")]
        public string CityName { get; set; }

        [JsonProperty("countyName")]
        public string CountyName { get; set; }

        [JsonProperty("postalCode")]
        public string PostalCode { get; set; }

        [JsonProperty("provinceCode")]
        public string ProvinceCode { get; set; }

        [JsonProperty("countryCode")]
        public string CountryCode { get; set; }
    }

    public class ReceiverDetailsServiceArea
    {
        [JsonProperty("code")]
        public string Code { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("facilityCode")]
        public string FacilityCode { get; set; }

        [JsonProperty("inboundSortCode")]
        public string InboundSortCode { get; set; }
    }

    public class ServiceArea
    {
        [JsonProperty("code")]
        public string Code { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }
    }

    public class Shipment : BaseDhlExpressObject
    {
        /// <summary>
        /// Computed on each read from ShipmentTrackingNumber, so it follows later changes to that
        /// property and is null while the tracking number is unset.
        /// </summary>
        public override string InternalId => this.ShipmentTrackingNumber;


        [JsonProperty("shipmentTrackingNumber")]
        public string ShipmentTrackingNumber { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }

        [JsonProperty("shipmentTimestamp")]
        public string ShipmentTimestamp { get; set; }

        [JsonProperty("productCode")]
        public string ProductCode { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("shipperDetails")]
        public ShipperDetails ShipperDetails { get; set; }

        [JsonProperty("receiverDetails")]
        public ReceiverDetails ReceiverDetails { get; set; }

        [JsonProperty("totalWeight")]
        public decimal? TotalWeight { get; set; }

        [JsonProperty("unitOfMeasurements")]
        public string UnitOfMeasurements { get; set; }

        [JsonProperty("shipperReferences")]
        [System.Xml.Serialization.XmlArrayItem("ShipperReference")]
        public List<Reference> ShipperReferences { get; set; }

        [JsonProperty("events")]
        public List<Event> Events { get; set; }

        /// <summary>
        /// Held apart from the Pieces list; nothing here keeps this count equal to the number of
        /// pieces actually received.
        /// </summary>
        [JsonProperty("numberOfPieces")]
        public decimal? NumberOfPieces { get; set; }

        [JsonProperty("pieces")]
        public List<Piece> Pieces { get; set; }

        [JsonProperty("estimatedDeliveryDate")]
        public string EstimatedDeliveryDate { get; set; }

        /// <summary>
        /// Child shipment numbers are plain strings with no link to Shipment objects.
        /// </summary>
        [JsonProperty("childrenShipmentIdentificationNumbers")]
        [System.Xml.Serialization.XmlArrayItem("ChildrenShipmentIdentificationNumber")]
        public List<string> ChildrenShipmentIdentificationNumbers { get; set; }
    }

    public class ShipperDetails
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("postalAddress")]
        public ShipperDetailsPostalAddress PostalAddress { get; set; }

        [JsonProperty("serviceArea")]
        [System.Xml.Serialization.XmlArrayItem("ServiceArea")]
        public List<ShipperDetailsServiceArea> ServiceAreas { get; set; }

        [JsonProperty("accountNumber")]
        public string AccountNumber { get; set; }
    }

    public class ShipperDetailsPostalAddress
    {
        [JsonProperty("cityName")]
        public string CityName { get; set; }

        [JsonProperty("countyName")]
        public string CountyName { get; set; }

        [JsonProperty("postalCode")]
        public string PostalCode { get; set; }

        [JsonProperty("provinceCode")]
        public string ProvinceCode { get; set; }

        [JsonProperty("countryCode")]
        public string CountryCode { get; set; }
    }

    public class ShipperDetailsServiceArea
    {
        [JsonProperty("code")]
        public string Code { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("outboundSortCode")]
        public string OutboundSortCode { get; set; }
    }
}
