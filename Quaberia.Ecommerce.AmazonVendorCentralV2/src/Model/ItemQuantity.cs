using Newtonsoft.Json;

namespace Quaberia.Ecommerce.AmazonVendorCentralV2.Model
{
    /// <summary>
    /// There is no Equals override, so instances compare by reference. When the JSON omits the
    /// numbers, Amount and UnitSize stay null.
    /// </summary>
    public class ItemQuantity
    {
        /// <summary>
        /// Gets or Sets UnitOfMeasure
        /// </summary>
        [JsonProperty("unitOfMeasure")]
        public string UnitOfMeasure { get; set; }

        /// <summary>
        /// Gets or Sets Amount
        /// </summary>
        [JsonProperty("amount")]
        public int? Amount { get; set; }

        /// <summary>
        /// Gets or Sets UnitSize
        /// </summary>
        [JsonProperty("unitSize")]
        public int? UnitSize { get; set; }

    }
}
