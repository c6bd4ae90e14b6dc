/*
 * Describes the pickup part of a create-shipment request as data classes that Newtonsoft.Json maps
 * to JSON keys. Pickup carries the request flag, close time, location and special instructions. It
 * also points to two party records, one for where the goods are collected and one for who asks for
 * the pickup. Both party classes are built from the same shared address, contact, registration and
 * bank types.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Quaberia.SAAS.DhlExpress.Model.CreateShipmentRequest
{
    public class Pickup
    {
        /// <summary>
        /// IsRequested is nullable, so leaving it unset is different from setting an explicit
        /// false.
        /// </summary>
        [JsonProperty("isRequested")]
        public bool? IsRequested { get; set; }
        /// <summary>
        /// CloseTime is kept as text, and no parsing or format check happens here.
        /// </summary>
        [JsonProperty("closeTime")]
        public string CloseTime { get; set; }
        [JsonProperty("location")]
        public string Location { get; set; }
        [JsonProperty("specialInstructions")]
        public System.Collections.Generic.List<PickupSpecialInstructions> SpecialInstructions { get; set; }
        [JsonProperty("pickupDetails")]
        public PickupPickupDetails PickupDetails { get; set; }
        [JsonProperty("pickupRequestorDetails")]
        public PickupPickupRequestorDetails PickupRequestorDetails { get; set; }
    }

    /// <summary>
    /// PickupPickupDetails and PickupPickupRequestorDetails have identical members, but as separate
    /// classes one can't be assigned where the other is expected.
    /// </summary>
    public class PickupPickupDetails
    {
        [JsonProperty("typeCode")]
        public BusinessPartyTypeCodeEnum? TypeCode { get; set; }
        [JsonProperty("postalAddress")]
        public AddressCreateShipmentRequest PostalAddress { get; set; }
        [JsonProperty("contactInformation")]
        public Contact ContactInformation { get; set; }
        [JsonProperty("registrationNumbers")]
        public System.Collections.Generic.List<RegistrationNumber> RegistrationNumbers { get; set; }
        [JsonProperty("bankDetails")]
        public System.Collections.Generic.List<BankDetail> BankDetails { get; set; }
    }

    public class PickupPickupRequestorDetails
    {
        [JsonProperty("typeCode")]
        public BusinessPartyTypeCodeEnum? TypeCode { get; set; }
        [JsonProperty("postalAddress")]
        public AddressCreateShipmentRequest PostalAddress { get; set; }
        [JsonProperty("contactInformation")]
        public Contact ContactInformation { get; set; }
        [JsonProperty("registrationNumbers")]
        public System.Collections.Generic.List<RegistrationNumber> RegistrationNumbers { get; set; }
        [JsonProperty("bankDetails")]
        public System.Collections.Generic.List<BankDetail> BankDetails { get; set; }
    }

    /// <summary>
    /// Both fields are free text, and TypeCode is a string here rather than an enum.
    /// </summary>
    public class PickupSpecialInstructions
    {
        [JsonProperty("value")]
        public string Value { get; set; }
        [JsonProperty("typeCode")]
        public string TypeCode { get; set; }
    }
}
