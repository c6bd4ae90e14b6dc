/*
 * Holds a contact name and telephone, used by both collection and delivery details.
 */
using Newtonsoft.Json;

namespace Quaberia.SAAS.DPD.APIClient.Objects.ShipmentObjects
{
    public class ContactDetails
    {
        [JsonProperty("contactName")]
        public string Name { get; set; }
        [JsonProperty("telephone")]
        public string Telephone { get; set; }
    }
}
