/*
 * Company identity on an order, read from the JSON fields CompanyIdentityID and
 * CompanyIdentityName.
 */
using Newtonsoft.Json;
using System.Xml.Schema;


namespace Quaberia.Ecommerce.StoreFeeder.API.Model.Orders
{
    public class CompanyIdentity
    {
        [JsonProperty("CompanyIdentityID")]
        public int? ID { get; set; }

        [JsonProperty("CompanyIdentityName")]
        public string Name { get; set; }
    }
}
