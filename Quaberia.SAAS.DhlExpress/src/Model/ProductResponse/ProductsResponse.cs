/*
 * Top-level products response: the list of offered products plus any warning strings returned with
 * them.
 */
using Newtonsoft.Json;
using System.Collections.Generic;


namespace Quaberia.SAAS.DhlExpress.Model.ProductResponse
{
    public class ProductsResponse
    {
        [JsonProperty("products")]
        public List<Product> Products { get; set; }

        [JsonProperty("warnings")]
        public List<string> Warnings { get; set; }
    }
}
