using System.Collections.Generic;
using Newtonsoft.Json;

namespace Quaberia.Ecommerce.SparkLayer.Model
{
    /// <summary>
    /// A price list, known by its slug.
    /// </summary>
    public class PriceList : BaseSparkLayerObject
    {
        public PriceList()
        {
            Errors = new List<ErrorMessage>();
        }

        [JsonIgnore]
        public override string InternalId
        {
            get { return Slug; }
        }

        [JsonProperty("slug")]
        public string Slug { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("currency_code")]
        public string CurrencyCode { get; set; }

        [JsonProperty("source")]
        public string Source { get; set; }
    }
}
