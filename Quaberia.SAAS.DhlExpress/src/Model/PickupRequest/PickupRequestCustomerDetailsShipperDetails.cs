/*
 * Address and contact pair reused for the shipper, receiver and pickup entries of pickup customer
 * details.
 */
using Newtonsoft.Json;


namespace Quaberia.SAAS.DhlExpress.Model.PickupRequest
{
    public class PickupRequestCustomerDetailsShipperDetails
    {
        [JsonProperty("postalAddress")]
        public Address PostalAddress { get; set; }

        [JsonProperty("contactInformation")]
        public Contact ContactInformation { get; set; }
    }
}
