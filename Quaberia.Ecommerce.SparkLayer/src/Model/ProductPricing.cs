using System.Collections.Generic;
using Newtonsoft.Json;

namespace Quaberia.Ecommerce.SparkLayer.Model
{
    /// <summary>
    /// The pricing of one SKU across price lists, and how it is to be applied.
    /// </summary>
    public class ProductPricing : BaseSparkLayerObject
    {
        public ProductPricing()
        {
            Errors = new List<ErrorMessage>();
        }

        [JsonIgnore]
        public override string InternalId
        {
            get { return Sku; }
        }

        public string Sku { get; set; }

        /// <summary>
        /// Upsert (the default) or Replace.
        /// </summary>
        public string Operation { get; set; }

        public List<PriceListPricing> Pricing { get; set; }
    }

    /// <summary>
    /// The price entries of a SKU in one price list.
    /// </summary>
    public class PriceListPricing
    {
        [JsonProperty("price_list_slug")]
        public string PriceListSlug { get; set; }

        [JsonProperty("prices")]
        public List<PriceEntry> Prices { get; set; }
    }

    /// <summary>
    /// The price from a quantity on.
    /// </summary>
    public class PriceEntry
    {
        [JsonProperty("quantity")]
        public int? Quantity { get; set; }

        [JsonProperty("price")]
        public decimal? Price { get; set; }
    }
}
