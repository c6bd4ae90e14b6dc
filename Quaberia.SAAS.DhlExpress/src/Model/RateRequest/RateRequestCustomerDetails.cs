using Newtonsoft.Json;


namespace Quaberia.SAAS.DhlExpress.Model.RateRequest
{
    /// <summary>
    /// Shipper and receiver addresses for a rate request; both use the same address type.
    /// </summary>
    public class RateRequestCustomerDetails
    {
        /// <summary>
        /// Please go to data dictionary appendix (Section 5.15 ShipperDetails to find details about the data model)
        /// </summary>
        [JsonProperty("shipperDetails")]
        public AddressRatesRequest ShipperDetails { get; set; }

        /// <summary>
        /// Please go to data dictionary appendix (Section 5.29 Receiver Type to find details about the data model)
        /// </summary>
        [JsonProperty("receiverDetails")]
        public AddressRatesRequest ReceiverDetails { get; set; }
    }
}
