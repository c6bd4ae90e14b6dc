using Newtonsoft.Json;

namespace Quaberia.Ecommerce.AmazonVendorCentralV2.Model
{
    /// <summary>
    /// Currency and amount compare by value. The amount is a double, so the comparison is exact
    /// binary equality with no rounding.
    /// </summary>
    public class Money : System.IEquatable<Money>
    {
        /// <summary>
        /// Gets or Sets CurrencyCode
        /// </summary>
        [JsonProperty("currencyCode")]
        public string CurrencyCode { get; set; }

        /// <summary>
        /// Gets or Sets Amount
        /// </summary>
        [JsonProperty("amount")]
        public double? Amount { get; set; }
        
        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            return Equals(input as Money);
        }

        /// <summary>
        /// Returns true if Money instances are equal
        /// </summary>
        /// <param name="input">Instance of Money to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(Money input)
        {
            if (input == null)
                return false;

            // Amounts must match exactly: 0.1 + 0.2 gives 0.30000000000000004, which will not
            // equal 0.3. The Equals branch also makes two NaN amounts equal, which == alone does
            // not. Currency codes compare ordinally, so "usd" and "USD" differ.
            return 
                (
                    CurrencyCode == input.CurrencyCode ||
                    (CurrencyCode != null && CurrencyCode.Equals(input.CurrencyCode))
                ) && 
                (
                    Amount == input.Amount ||
                    (Amount != null && Amount.Equals(input.Amount))
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            int hashCode = 41;
                if (CurrencyCode != null)
                    hashCode = hashCode * 59 + CurrencyCode.GetHashCode();
                if (Amount != null)
                    hashCode = hashCode * 59 + Amount.GetHashCode();
            return hashCode;
        }
    }
}
