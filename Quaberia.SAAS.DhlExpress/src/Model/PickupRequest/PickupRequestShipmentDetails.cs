/*
 * Describes one shipment attached to a pickup booking: product codes, paying accounts, requested
 * value-added services, customs flag, declared value, tracking number and packages. It reuses the
 * ValueAddedServicesRates and PackageRR types from the rate request, so both requests serialize
 * those parts the same way.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Xml.Serialization;


namespace Quaberia.SAAS.DhlExpress.Model.PickupRequest
{
    public class PickupRequestShipmentDetails
    {
        [JsonProperty("unitOfMeasurement")]
        public UnitOfMeasurementEnum? UnitOfMeasurement { get; set; }

        [JsonProperty("productCode")]
        public string ProductCode { get; set; }

        [JsonProperty("localProductCode")]
        public string LocalProductCode { get; set; }

        [JsonProperty("accounts")]
        public List<Account> Accounts { get; set; }

        [JsonProperty("valueAddedServices")]
        [XmlArrayItem("ValueAddedService")]
        public List<ValueAddedServicesRates> ValueAddedServices { get; set; }

        [JsonProperty("isCustomsDeclarable")]
        public bool? IsCustomsDeclarable { get; set; }

        /// <summary>
        /// Nullable so an omitted value stays null; read it together with DeclaredValueCurrency.
        /// </summary>
        [JsonProperty("declaredValue")]
        public decimal? DeclaredValue { get; set; }

        [JsonProperty("declaredValueCurrency")]
        public string DeclaredValueCurrency { get; set; }

        [JsonProperty("shipmentTrackingNumber")]
        public string ShipmentTrackingNumber { get; set; }

        [JsonProperty("packages")]
        [XmlArrayItem("Package")]
        public List<PackageRR> Packages { get; set; }
    }
}
