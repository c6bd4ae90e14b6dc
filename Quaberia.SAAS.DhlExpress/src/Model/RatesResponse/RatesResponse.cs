/*
 * Models the JSON answer to a rates query: top-level lists of products, exchange rates and warning
 * strings, with price detail nested below them. A detailed price breakdown groups
 * RatesResponseBreakdown entries under one currency type and price currency. Each breakdown entry
 * can hold its own list of finer price breakdowns. Amounts are nullable decimals and dates stay
 * strings as received, with no parsing or arithmetic done in these classes.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Quaberia.SAAS.DhlExpress.Model.RatesResponse
{
    /// <summary>
    /// A key missing from the JSON leaves its list null rather than empty, so callers should check
    /// before iterating.
    /// </summary>
    public class RatesResponse
    {
        [JsonProperty("products")]
        [System.Xml.Serialization.XmlArrayItem("Product")]
        public List<RatesResponseProducts> Products { get; set; }

        [JsonProperty("exchangeRates")]
        [System.Xml.Serialization.XmlArrayItem("ExchangeRate")]
        public List<RatesResponseExchangeRates> ExchangeRates { get; set; }

        [JsonProperty("warnings")]
        [System.Xml.Serialization.XmlArrayItem("Warning")]
        public List<string> Warnings { get; set; }
    }

    public class RatesResponseBreakdown
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("serviceCode")]
        public string ServiceCode { get; set; }

        [JsonProperty("localServiceCode")]
        public string LocalServiceCode { get; set; }

        [JsonProperty("typeCode")]
        public string TypeCode { get; set; }

        [JsonProperty("serviceTypeCode")]
        public string ServiceTypeCode { get; set; }

        [JsonProperty("price")]
        public decimal? Price { get; set; }

        [JsonProperty("priceCurrency")]
        public string PriceCurrency { get; set; }

        [JsonProperty("isCustomerAgreement")]
        public bool? IsCustomerAgreement { get; set; }

        [JsonProperty("isMarketedService")]
        public bool? IsMarketedService { get; set; }

        [JsonProperty("isBillingServiceIndicator")]
        public bool? IsBillingServiceIndicator { get; set; }

        /// <summary>
        /// The singular JSON key "priceBreakdown" maps to a list, which nests a second level of
        /// price detail under this entry.
        /// </summary>
        [JsonProperty("priceBreakdown")]
        [System.Xml.Serialization.XmlArrayItem("PriceBreakdown")]
        public List<RatesResponsePriceBreakdown> PriceBreakdowns { get; set; }

        [JsonProperty("tariffRateFormula")]
        public string TariffRateFormula { get; set; }
    }

    public class RatesResponseDeliveryCapabilities
    {
        [JsonProperty("deliveryTypeCode")]
        public string DeliveryTypeCode { get; set; }

        /// <summary>
        /// Kept as the raw string from the response; turning it into a date is left to the caller.
        /// </summary>
        [JsonProperty("estimatedDeliveryDateAndTime")]
        public string EstimatedDeliveryDateAndTime { get; set; }

        [JsonProperty("destinationServiceAreaCode")]
        public string DestinationServiceAreaCode { get; set; }

        [JsonProperty("destinationFacilityAreaCode")]
        public string DestinationFacilityAreaCode { get; set; }

        /// <summary>
        /// These day counts are nullable decimals, so an absent value stays null and is not read as
        /// zero days.
        /// </summary>
        [JsonProperty("deliveryAdditionalDays")]
        public decimal? DeliveryAdditionalDays { get; set; }

        [JsonProperty("deliveryDayOfWeek")]
        public decimal? DeliveryDayOfWeek { get; set; }

        [JsonProperty("totalTransitDays")]
        public decimal? TotalTransitDays { get; set; }
    }

    public class RatesResponseDetailedPriceBreakdown
    {
        [JsonProperty("currencyType")]
        public string CurrencyType { get; set; }

        [JsonProperty("priceCurrency")]
        public string PriceCurrency { get; set; }

        [JsonProperty("breakdown")]
        [System.Xml.Serialization.XmlArrayItem("Breakdown")]
        public List<RatesResponseBreakdown> Breakdowns { get; set; }
    }

    public class RatesResponseExchangeRates
    {
        /// <summary>
        /// The rate only has meaning together with Currency and BaseCurrency on the same entry.
        /// </summary>
        [JsonProperty("currentExchangeRate")]
        public decimal? CurrentExchangeRate { get; set; }

        [JsonProperty("currency")]
        public string Currency { get; set; }

        [JsonProperty("baseCurrency")]
        public string BaseCurrency { get; set; }
    }

    public class RatesResponseItems
    {
        /// <summary>
        /// Number is nullable, so an item without a number deserializes with null rather than 0.
        /// </summary>
        [JsonProperty("number")]
        public decimal? Number { get; set; }

        [JsonProperty("breakdown")]
        [System.Xml.Serialization.XmlArrayItem("Breakdown")]
        public List<RatesResponseBreakdown> Breakdowns { get; set; }
    }
}
