using Newtonsoft.Json;

namespace Quaberia.Ecommerce.AmazonVendorCentralV2.Model
{
    /// <summary>
    /// Unit of measure, amount and unit size compare by value. When the JSON omits the numbers,
    /// Amount and UnitSize stay null.
    /// </summary>
    public class ItemQuantity : System.IEquatable<ItemQuantity>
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

        public override bool Equals(object input)
        {
            return Equals(input as ItemQuantity);
        }

        public bool Equals(ItemQuantity input)
        {
            return input != null && UnitOfMeasure == input.UnitOfMeasure && Amount == input.Amount && UnitSize == input.UnitSize;
        }

        public override int GetHashCode()
        {
            int hashCode = 41;
            if (UnitOfMeasure != null)
                hashCode = hashCode * 59 + UnitOfMeasure.GetHashCode();
            if (Amount != null)
                hashCode = hashCode * 59 + Amount.GetHashCode();
            if (UnitSize != null)
                hashCode = hashCode * 59 + UnitSize.GetHashCode();
            return hashCode;
        }
    }
}
