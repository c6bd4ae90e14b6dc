using System.Collections.Generic;
using Newtonsoft.Json;
using Quaberia.Ecommerce.AmazonSpApi.Model;
using Quaberia.Ecommerce.AmazonVendorCentralV2.Model;

namespace Quaberia.Ecommerce.AmazonVendorCentralV2.Model.VendorTransactionStatus
{
    /// <summary>
    /// Status reply for one transaction. Status is a non-nullable enum, so a reply without a status
    /// field leaves it at its default of 0 rather than null.
    /// </summary>
    public class Transaction : ITransaction, System.IEquatable<Transaction>
    {

        /// <summary>
        /// An indicator of whether or not the transaction was successful.
        /// </summary>
        /// <value>An indicator of whether or not the transaction was successful.</value>
        [JsonProperty("status")]
        public TransactionStatusEnum Status { get; set; }

        /// <summary>
        /// The Amazon generated transaction identifier.
        /// </summary>
        /// <value>The Amazon generated transaction identifier.</value>
        [JsonProperty("transactionId")]
        public string TransactionId { get; set; }
        /// <summary>
        ///Error response returned when the request is unsuccessful.
        /// </summary>
        [JsonProperty("errors")]
        public List<Error> Errors { get; set; }
        
        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            return Equals(input as Transaction);
        }

        /// <summary>
        /// Returns true if Transaction instances are equal
        /// </summary>
        /// <param name="input">Instance of Transaction to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(Transaction input)
        {
            if (input == null)
                return false;

            // TransactionId compares ordinally, and a null matches only null. Status is a value
            // type and is never null, so it needs no null guard.
            return 
                (
                    TransactionId == input.TransactionId ||
                    (TransactionId != null && TransactionId.Equals(input.TransactionId))
                ) && 
                (
                    Status == input.Status ||
                    Status.Equals(input.Status)
                ) && 
                (
                    Errors == input.Errors ||
                    (Errors != null && Errors.Equals(input.Errors))
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            int hashCode = 41;
                if (TransactionId != null)
                    hashCode = hashCode * 59 + TransactionId.GetHashCode();
                // Status is always folded in, even at its default, unlike the nullable fields
                // around it.
                hashCode = hashCode * 59 + Status.GetHashCode();
                if (Errors != null)
                    hashCode = hashCode * 59 + Errors.GetHashCode();
            return hashCode;
        }
    }
}
