using Newtonsoft.Json;

namespace Quaberia.Ecommerce.AmazonVendorCentralV2.Model
{
    /// <summary>
    /// Compares by reference. TransactionId stays null when the reply omits it.
    /// </summary>
    public class TransactionIdPayload
    {
        /// <summary>
        /// The Amazon generated transaction identifier.
        /// </summary>
        /// <value>The Amazon generated transaction identifier.</value>
        [JsonProperty("transactionId")]
        public string TransactionId { get; set; }
        
    }
}
