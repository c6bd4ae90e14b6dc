/*
 * Groups a consignment's collection address and contact, both created empty so their fields can be
 * set directly.
 */
using Newtonsoft.Json;

namespace Quaberia.SAAS.DPD.APIClient.Objects.ShipmentObjects
{
    public class CollectionDetails
    {
        [JsonProperty("address")]
        public Address Address { get; set; } = new Address();

        [JsonProperty("contactDetails")]
        public ContactDetails Contact { get; set; } = new ContactDetails();
    }
}
