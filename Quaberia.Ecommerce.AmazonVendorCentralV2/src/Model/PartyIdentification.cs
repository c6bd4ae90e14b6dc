using Newtonsoft.Json;

namespace Quaberia.Ecommerce.AmazonVendorCentralV2.Model
{
    /// <summary>
    /// There is no Equals override, so two parties compare by reference even when their fields
    /// match. TaxInfo holds one registration and TaxRegistrationDetails holds an array of the same
    /// type; either may be null on its own.
    /// </summary>
    public class PartyIdentification
    {
        /// <summary>
        /// A unique party identification.
        /// </summary>
        /// <value>A unique party identification.</value>
        [JsonProperty("partyId")]
        public string PartyId { get; set; }

        [JsonProperty("address")]
        public Address Address { get; set; }
        /// <summary>
        /// Details associated with a Tax Registration. This data type cannot be used in requests.
        /// </summary>
        /// <value>Details associated with a Tax Registration. This data type cannot be used in requests.</value>
        [JsonProperty("taxInfo")]
        public TaxRegistrationDetails TaxInfo { get; set; }

        /// <summary>
        /// Tax registration details for the buyer and/or the seller.
        /// </summary>
        /// <value>Tax registration details for the buyer and/or the seller.</value>
        [JsonProperty("taxRegistrationDetails")]
        public TaxRegistrationDetails[] TaxRegistrationDetails { get; set; }
    }
}
