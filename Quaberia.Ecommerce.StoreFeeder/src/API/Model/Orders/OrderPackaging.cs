/*
 * Packaging chosen for an order, mapped from the JSON fields PackagingID and PackagingName.
 */
using Newtonsoft.Json;
using System.Xml.Serialization;


namespace Quaberia.Ecommerce.StoreFeeder.API.Model.Orders
{
    public class OrderPackaging
    {
        [JsonProperty("PackagingID")]
        public int? ID { get; set; }

        [JsonProperty("PackagingName")]
        public string Name { get; set; }
    }
}
