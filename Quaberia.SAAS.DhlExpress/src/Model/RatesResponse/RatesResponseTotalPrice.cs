/*
 * One total price of a rated product, tagged by currency type and price currency; the price is
 * null when absent.
 */
using Newtonsoft.Json;


namespace Quaberia.SAAS.DhlExpress.Model.RatesResponse
{
    public class RatesResponseTotalPrice
    {
        [JsonProperty("currencyType")]
        public string CurrencyType { get; set; }

        [JsonProperty("priceCurrency")]
        public string PriceCurrency { get; set; }

        [JsonProperty("price")]
        public decimal? Price { get; set; }
    }
}
