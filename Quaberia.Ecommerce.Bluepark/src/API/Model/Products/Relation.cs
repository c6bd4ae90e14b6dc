/*
 * Related product link by SKU, with nullable selected, hidden and sequence values that are omitted
 * from JSON when unset.
 */
using Newtonsoft.Json;

namespace Quaberia.Ecommerce.Bluepark.API.Model.Products
{
    public class Relation : BaseBlueparkModel
    {
        [JsonProperty("sku")]
        public string SKU { get; set; }

        /// <summary>
        /// The addable value is a string, not a bool like the flags below, so it has no guard.
        /// </summary>
        [JsonProperty("addable")]
        public string IsAddable { get; set; }

        [JsonProperty("selected")]
        public bool? IsSelected { get; set; }
        public bool ShouldSerializeIsSelected() => IsSelected != null;

        [JsonProperty("hidden")]
        public bool? IsHidden { get; set; }
        public bool ShouldSerializeIsHidden() => IsHidden != null;

        [JsonProperty("sequence")]
        public int? SequentialNumber { get; set; }
        public bool ShouldSerializeSequentialNumber() => SequentialNumber != null;
    }
}
