/*
 * Holds the shipper and receiver address and contact data that a create-shipment response echoes
 * back.
 */
using Newtonsoft.Json;

namespace Quaberia.SAAS.DhlExpress.Model.CreateShipmentResponse
{
    public class ResponseCustomerDetails
    {
        /// <summary>
        /// Shipper and receiver both use ResponseCustomerDetailsShipperDetails, so the two parties
        /// share one shape despite the class name.
        /// </summary>
        [JsonProperty("shipperDetails")]
        public ResponseCustomerDetailsShipperDetails ShipperDetails { get; set; }
        [JsonProperty("receiverDetails")]
        public ResponseCustomerDetailsShipperDetails ReceiverDetails { get; set; }
    }

    public class ResponseCustomerDetailsShipperDetails
    {
        [JsonProperty("postalAddress")]
        public AddressCreateShipmentResponse PostalAddress { get; set; }
        [JsonProperty("contactInformation")]
        public ContactCreateShipmentResponse ContactInformation { get; set; }


    }
}
