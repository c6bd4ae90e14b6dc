using Newtonsoft.Json;

namespace Quaberia.Ecommerce.AmazonVendorCentralV2.Model.VendorTransactionStatus
{
    /// <summary>
    /// Envelope whose single property maps to the JSON key "transactionStatus". Equality and
    /// hashing hand off to the wrapped Transaction.
    /// </summary>
    public class TransactionStatus : System.IEquatable<TransactionStatus>
    {
        /// <summary>
        /// Gets or Sets _TransactionStatus
        /// </summary>
        [JsonProperty("transactionStatus")]
        public Transaction _TransactionStatus { get; set; }
        
        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            return Equals(input as TransactionStatus);
        }

        /// <summary>
        /// Returns true if TransactionStatus instances are equal
        /// </summary>
        /// <param name="input">Instance of TransactionStatus to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(TransactionStatus input)
        {
            if (input == null)
                return false;

            // Two envelopes that both hold null are equal. If one holds null and the other does
            // not, they are unequal.
            return 
                (
                    _TransactionStatus == input._TransactionStatus ||
                    (_TransactionStatus != null && _TransactionStatus.Equals(input._TransactionStatus))
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            int hashCode = 41;
                // An empty envelope hashes to the starting value 41, the same as every other
                // envelope holding null.
                if (_TransactionStatus != null)
                    hashCode = hashCode * 59 + _TransactionStatus.GetHashCode();
            return hashCode;
        }

    }
}
