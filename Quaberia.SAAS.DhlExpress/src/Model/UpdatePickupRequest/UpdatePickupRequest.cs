/*
 * Models the JSON body for changing an existing pickup, plus the answer to it. UpdatePickupRequest
 * carries DispatchConfirmationNumber and OriginalShipperAccountNumber alongside the new planned
 * time. It reuses the special instruction and customer detail types from PickupRequest. Each
 * shipment detail lists PackageRR packages and ValueAddedServicesRates entries from the common
 * model. UpdatePickupResponse returns a single confirmation number, where PickupResponse holds a
 * list.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Quaberia.SAAS.DhlExpress.Model.UpdatePickupRequest
{
    public class UpdatePickupRequest
    {
        [JsonProperty("locationType")]
        public LocationTypeEnum? LocationType { get; set; }

        [JsonProperty("dispatchConfirmationNumber")]
        public string DispatchConfirmationNumber { get; set; }

        [JsonProperty("originalShipperAccountNumber")]
        public string OriginalShipperAccountNumber { get; set; }

        /// <summary>
        /// PlannedPickupDateAndTime and CloseTime are strings sent exactly as set; nothing here
        /// formats or validates them.
        /// </summary>
        [JsonProperty("plannedPickupDateAndTime")]
        public string PlannedPickupDateAndTime { get; set; }

        [JsonProperty("closeTime")]
        public string CloseTime { get; set; }

        [JsonProperty("location")]
        public string Location { get; set; }

        /// <summary>
        /// Accounts appear both here and on each shipment detail, and these classes do nothing to
        /// reconcile the two lists.
        /// </summary>
        [JsonProperty("accounts")]
        public List<Account> Accounts { get; set; }

        [JsonProperty("specialInstructions")]
        [System.Xml.Serialization.XmlArrayItem("SpecialInstruction")]
        public List<PickupRequest.PickupRequestSpecialInstructions> SpecialInstructions { get; set; }

        [JsonProperty("remark")]
        public string Remark { get; set; }

        [JsonProperty("customerDetails")]
        public PickupRequest.PickupRequestCustomerDetails CustomerDetails { get; set; }

        [JsonProperty("shipmentDetails")]
        [System.Xml.Serialization.XmlArrayItem("ShipmentDetail")]
        public List<UpdatePickupRequestShipmentDetails> ShipmentDetails { get; set; }
    }

    public class UpdatePickupRequestShipmentDetails
    {
        [JsonProperty("unitOfMeasurement")]
        public UnitOfMeasurementEnum? UnitOfMeasurement { get; set; }

        [JsonProperty("productCode")]
        public string ProductCode { get; set; }

        [JsonProperty("localProductCode")]
        public string LocalProductCode { get; set; }

        [JsonProperty("accounts")]
        public List<Account> Accounts { get; set; }

        /// <summary>
        /// The XmlArrayItem name only affects XML output; the JSON key stays "valueAddedServices".
        /// </summary>
        [JsonProperty("valueAddedServices")]
        [System.Xml.Serialization.XmlArrayItem("ValueAdddedService")]
        public List<ValueAddedServicesRates> ValueAddedServices { get; set; }

        [JsonProperty("isCustomsDeclarable")]
        public bool? IsCustomsDeclarable { get; set; }

        /// <summary>
        /// DeclaredValue and DeclaredValueCurrency are set independently, and nothing checks them
        /// against IsCustomsDeclarable.
        /// </summary>
        [JsonProperty("declaredValue")]
        public decimal? DeclaredValue { get; set; }

        [JsonProperty("declaredValueCurrency")]
        public string DeclaredValueCurrency { get; set; }

        [JsonProperty("shipmentTrackingNumber")]
        public string ShipmentTrackingNumber { get; set; }

        [JsonProperty("packages")]
        [System.Xml.Serialization.XmlArrayItem("Package")]
        public List<PackageRR> Packages { get; set; }
    }

    public class UpdatePickupResponse
    {
        [JsonProperty("dispatchConfirmationNumber")]
        public string DispatchConfirmationNumber { get; set; }

        [JsonProperty("readyByTime")]
        public string ReadyByTime { get; set; }

        [JsonProperty("nextPickupDate")]
        public string NextPickupDate { get; set; }

        [JsonProperty("warnings")]
        [System.Xml.Serialization.XmlArrayItem("Warning")]
        public List<string> Warnings { get; set; }
    }
}
