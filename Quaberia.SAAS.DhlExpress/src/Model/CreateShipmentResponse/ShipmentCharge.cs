/*
 * Holds one charge on the shipment: the currency type, the price currency, a nullable total price
 * and its per-service breakdown list.
 */
using Newtonsoft.Json;

namespace Quaberia.SAAS.DhlExpress.Model.CreateShipmentResponse
{
    public class ShipmentCharge
    {
        [JsonProperty("currencyType")]
        public string CurrencyType { get; set; }
        [JsonProperty("priceCurrency")]
        public string PriceCurrency { get; set; }
        [JsonProperty("price")]
        public decimal? Price { get; set; }
        /// <summary>
        /// The JSON key is singular, serviceBreakdown, while the property name is plural.
        /// </summary>
        [JsonProperty("serviceBreakdown")]
        public System.Collections.Generic.List<ServiceBreakdown> ServiceBreakdowns { get; set; }

    }
}
