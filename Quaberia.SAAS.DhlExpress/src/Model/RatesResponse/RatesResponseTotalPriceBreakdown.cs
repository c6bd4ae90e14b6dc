/*
 * Groups the price breakdown lines of a rated product under one currency type and price currency,
 * matching the total price entry that uses the same two keys.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Xml.Serialization;


namespace Quaberia.SAAS.DhlExpress.Model.RatesResponse
{
    public class RatesResponseTotalPriceBreakdown
    {
        [JsonProperty("currencyType")]
        public string CurrencyType { get; set; }

        [JsonProperty("priceCurrency")]
        public string PriceCurrency { get; set; }

        [JsonProperty("priceBreakdown")]
        [XmlArrayItem("PriceBreakdown")]
        public List<RatesResponsePriceBreakdown> PriceBreakdowns { get; set; }
    }
}
