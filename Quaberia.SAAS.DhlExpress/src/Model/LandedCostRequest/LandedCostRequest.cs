/*
 * Describes the body of a landed-cost request as a plain property bag. Newtonsoft.Json uses each
 * JsonProperty name to map a property to its camelCase key. When the same object goes through
 * XmlSerializer, the XmlArrayItem attributes name the element for each list entry. Customer
 * details, accounts, charges, packages and items come from sibling model classes. The three nested
 * enums fix the allowed choices for carrier, shipment purpose and transport mode.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Xml.Serialization;


namespace Quaberia.SAAS.DhlExpress.Model.LandedCostRequest
{
    public class LandedCostRequest
    {
        /// <summary>
        /// Nullable, like every enum and bool in this class, so an unset value stays null instead
        /// of becoming 0 or false.
        /// </summary>
        [JsonProperty("unitOfMeasurement")]
        public UnitOfMeasurementEnum? UnitOfMeasurement { get; set; }

        [JsonProperty("shipmentPurpose")]
        public ShipmentPurposeEnum? ShipmentPurpose { get; set; }

        [JsonProperty("transportationMode")]
        public TransportationModeEnum? TransportationMode { get; set; }

        [JsonProperty("merchantSelectedCarrierName")]
        public MerchantSelectedCarrierNameEnum? MerchantSelectedCarrierName { get; set; }

        [JsonProperty("customerDetails")]
        public LandedCostRequestCustomerDetails CustomerDetails { get; set; }

        [JsonProperty("accounts")]
        public List<Account> Accounts { get; set; }

        [JsonProperty("productCode")]
        public string ProductCode { get; set; }

        [JsonProperty("localProductCode")]
        public string LocalProductCode { get; set; }

        [JsonProperty("currencyCode")]
        public string CurrencyCode { get; set; }

        [JsonProperty("isCustomsDeclarable")]
        public bool? IsCustomsDeclarable { get; set; }

        [JsonProperty("isDTPRequested")]
        public bool? IsDTPRequested { get; set; }

        [JsonProperty("isInsuranceRequested")]
        public bool? IsInsuranceRequested { get; set; }

        [JsonProperty("getCostBreakdown")]
        public bool? GetCostBreakdown { get; set; }

        /// <summary>
        /// XmlArrayItem only renames each entry under XmlSerializer; the JSON key still comes from
        /// JsonProperty alone.
        /// </summary>
        [JsonProperty("charges")]
        [XmlArrayItem("Charge")]
        public List<LandedCostRequestCharges> Charges { get; set; }

        [JsonProperty("packages")]
        [XmlArrayItem("Package")]
        public List<PackageRR> Packages { get; set; }

        [JsonProperty("items")]
        [XmlArrayItem("Item")]
        public List<LandedCostRequestItems> Items { get; set; }

        [JsonProperty("getTariffFormula")]
        public bool? GetTariffFormula { get; set; }

        [JsonProperty("getQuotationID")]
        public bool? GetQuotationID { get; set; }

        /// <summary>
        /// Members are numbered from 1, so no named carrier has the value 0.
        /// </summary>
        public enum MerchantSelectedCarrierNameEnum
        {
            DHL = 1,
            UPS = 2,
            FEDEX = 3,
            TNT = 4,
            POST = 5,
            OTHERS = 6,
        }

        public enum ShipmentPurposeEnum
        {
            commercial = 1,
            personal = 2,
        }

        public enum TransportationModeEnum
        {
            air = 1,
            ocean = 2,
            ground = 3,
        }
    }
}
