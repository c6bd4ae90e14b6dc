/*
 * Carries one price in two currencies: ShopMoney is in the shop's currency and PresentmentMoney is
 * in the currency shown to the customer. Each is an amount paired with a currency code, for
 * example 10.00 with "USD" beside 9.20 with "EUR".
 */
using Newtonsoft.Json;
using System;
using System.Xml.Serialization;

namespace Quaberia.Ecommerce.Shopify.Model
{
    [Serializable]
    public class PriceSet
    {
        [JsonProperty("shop_money")]
        [XmlElement("shop-money")]
        public Money ShopMoney { get; set; }

        [JsonProperty("presentment_money")]
        [XmlElement("presentment-money")]
        public Money PresentmentMoney { get; set; }
    }

    [Serializable]
    public class Money
    {
        [JsonProperty("amount")]
        [XmlElement("amount")]
        public decimal? Amount { get; set; }

        [JsonProperty("currency_code")]
        [XmlElement("currency-code")]
        public string CurrencyCode { get; set; }
    }
}
