/*
 * Groups the four parties of a pickup booking. Shipper, receiver and pickup location all reuse the
 * shipper-details class, so a change to that class reshapes all three JSON objects at once.
 */
using Newtonsoft.Json;


namespace Quaberia.SAAS.DhlExpress.Model.PickupRequest
{
    public class PickupRequestCustomerDetails
    {
        [JsonProperty("shipperDetails")]
        public PickupRequestCustomerDetailsShipperDetails ShipperDetails { get; set; }

        [JsonProperty("receiverDetails")]
        public PickupRequestCustomerDetailsShipperDetails ReceiverDetails { get; set; }

        [JsonProperty("bookingRequestorDetails")]
        public PickupRequestCustomerDetailsBookingRequestorDetails BookingRequestorDetails { get; set; }

        [JsonProperty("pickupDetails")]
        public PickupRequestCustomerDetailsShipperDetails PickupDetails { get; set; }
    }
}
