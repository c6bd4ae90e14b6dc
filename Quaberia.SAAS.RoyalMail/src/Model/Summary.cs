using System;
using Newtonsoft.Json;

namespace Quaberia.SAAS.RoyalMail.Model
{
    public class Summary
    {
        [JsonProperty("uniqueItemId")]
        public string UniqueItemId { get; set; }

        [JsonProperty("oneDBarcode")]
        public string OneDBarcode { get; set; }

        [JsonProperty("productId")]
        public string ProductId { get; set; }

        [JsonProperty("productName")]
        public string ProductName { get; set; }

        [JsonProperty("productDescription")]
        public string ProductDescription { get; set; }

        [JsonProperty("productCategory")]
        public string PoductCategory { get; set; }

        [JsonProperty("destinationCountryCode")]
        public string DestinationCountryCode { get; set; }

        [JsonProperty("destinationCountryName")]
        public string DestinationCountryName { get; set; }

        [JsonProperty("originCountryCode")]
        public string OriginCountryCode { get; set; }

        [JsonProperty("originCountryName")]
        public string OriginCountryName { get; set; }

        [JsonProperty("lastEventCode")]
        public string LastEventCode { get; set; }

        [JsonProperty("lastEventName")]
        public string LastEventName { get; set; }

        [JsonProperty("lastEventDateTime")]
        public DateTime? LastEventDateTime { get; set; }

        [JsonProperty("lastEventLocationName")]
        public string LastEventLocationName { get; set; }

        [JsonProperty("statusDescription")]
        public string StatusDescription { get; set; }

        [JsonProperty("statusCategory")]
        public string StatusCategory { get; set; }

        [JsonProperty("statusHelpText")]
        public string StatusHelpText { get; set; }

        [JsonProperty("summaryLine")]
        public string SummaryLine { get; set; }

        [JsonProperty("internationalPostalProvider")]
        public InternationalPostalProvider InternationalPostalProvider { get; set; }
    }
}
