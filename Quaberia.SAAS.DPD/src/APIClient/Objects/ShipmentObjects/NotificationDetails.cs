/*
 * Holds the email address and mobile number placed in delivery details.
 */
using Newtonsoft.Json;

namespace Quaberia.SAAS.DPD.APIClient.Objects.ShipmentObjects
{
    public class NotificationDetails
    {
        [JsonProperty("email")]
        public string Email { get; set; }
        [JsonProperty("mobile")]
        public string Mobile { get; set; }
    }
}
