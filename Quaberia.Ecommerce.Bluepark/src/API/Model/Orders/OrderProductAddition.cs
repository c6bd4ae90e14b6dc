/*
 * Holds a numbered group of add-on entries for one order line. Number is written only when set and
 * the additions list only when it holds at least one entry, so an empty new instance serializes
 * with neither key.
 */
using Newtonsoft.Json;

namespace Quaberia.Ecommerce.Bluepark.API.Model.Orders
{
    public class OrderProductAddition
    {
        [JsonProperty("number")]
        public int? Number { get; set; }
        public bool ShouldSerializeNumber() => Number.HasValue;

        [JsonProperty("additions")]
        public System.Collections.Generic.List<Products.Addition> Additions { get; set; } = new System.Collections.Generic.List<Products.Addition>();
        public bool ShouldSerializeAdditions() => Additions != null && Additions.Count > 0;
    }
}
