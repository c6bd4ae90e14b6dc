/*
 * Describes one product's stock quantities at a center, plus the response wrapper that exposes the
 * JSON list array as Data for the shared response handling.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Quaberia.SAAS.Zenoti.Model
{
    public class Stock
    {
        [JsonProperty("center_code")]
        public string CenterCode { get; set; }

        [JsonProperty("product_code")]
        public string ProductCode { get; set; }

        [JsonProperty("product_name")]
        public string ProductName { get; set; }

        [JsonProperty("category")]
        public string Category { get; set; }

        [JsonProperty("sub_category")]
        public string SubCategory { get; set; }

        /// <summary>
        /// Quantities are nullable floats, so fractional amounts bind, and a missing quantity stays
        /// null instead of becoming 0.
        /// </summary>
        [JsonProperty("store_quantity")]
        public float? StoreQuantity { get; set; }

        [JsonProperty("floor_quantity")]
        public float? FloorQuantity { get; set; }

        [JsonProperty("total_quantity")]
        public float? TotalQuantity { get; set; }
    }

    public class StockResponse : BaseApiResponse<List<Stock>>
    {
        /// <summary>
        /// If the JSON has no list key, List, and therefore Data, is null while the response object
        /// itself is still non-null.
        /// </summary>
        [JsonProperty("list")]
        public List<Stock> List { get; set; }

        /// <inheritdoc />
        public override List<Stock> Data => List;
    }
}
