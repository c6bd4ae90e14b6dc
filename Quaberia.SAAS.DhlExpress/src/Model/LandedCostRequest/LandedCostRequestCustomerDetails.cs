using System.Xml.Serialization;
using RestSharp;
using Newtonsoft.Json;

namespace Quaberia.SAAS.DhlExpress.Model.LandedCostRequest {
    /// <summary>
    /// Shipper and receiver address blocks of a landed-cost request. Both use the rates-request
    /// address shape, so a change to that type changes this payload too.
    /// </summary>
    public class LandedCostRequestCustomerDetails {
        /// <summary>
        /// Gets or Sets ShipperDetails
        /// </summary>
        [JsonProperty("shipperDetails")]
        public AddressRatesRequest ShipperDetails { get; set; }

        /// <summary>
        /// Gets or Sets ReceiverDetails
        /// </summary>
        [JsonProperty("receiverDetails")]
        public AddressRatesRequest ReceiverDetails { get; set; }
    }
}
