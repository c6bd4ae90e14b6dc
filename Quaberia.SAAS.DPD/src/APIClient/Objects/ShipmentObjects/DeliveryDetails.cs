/*
 * Groups a consignment's delivery address, contact and notification details, each created empty so
 * their fields can be set directly.
 */
using Newtonsoft.Json;

namespace Quaberia.SAAS.DPD.APIClient.Objects.ShipmentObjects
{
    public class DeliveryDetails
    {
        [JsonProperty("address")]
        public Address Address { get; set; } = new Address();

        [JsonProperty("contactDetails")]
        public ContactDetails Contact { get; set; } = new ContactDetails();

        [JsonProperty("notificationDetails")]
        public NotificationDetails Notification { get; set; } = new NotificationDetails();
    }
}
