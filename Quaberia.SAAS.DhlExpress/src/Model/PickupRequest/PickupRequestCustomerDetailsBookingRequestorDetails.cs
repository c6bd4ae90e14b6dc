/*
 * Holds the booking requestor's postal address and contact, with members that match the
 * shipper-details class one for one.
 */
using Newtonsoft.Json;


namespace Quaberia.SAAS.DhlExpress.Model.PickupRequest
{
    public class PickupRequestCustomerDetailsBookingRequestorDetails
    {
        [JsonProperty("postalAddress")]
        public Address PostalAddress { get; set; }

        [JsonProperty("contactInformation")]
        public Contact ContactInformation { get; set; }
    }
}
