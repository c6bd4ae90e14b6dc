/*
 * Per-item result of an inventory import: a success flag read from JSON "Success", an error text,
 * and the adjustment echoed back as "Adjustment".
 */
using Newtonsoft.Json;
using Quaberia.Ecommerce.StoreFeeder.API.Model.Interfaces;
using Quaberia.Ecommerce.StoreFeeder.API.Model.Objects;
using Quaberia.Ecommerce.StoreFeeder.Model;

namespace Quaberia.Ecommerce.StoreFeeder.API.Model.Products
{
    public class InventoryUpdateResponseItem : IImportableResponse
    {
        [JsonProperty("Success")]
        public bool? IsSuccessful { get; set; }

        public bool ShouldSerializeIsSuccessful ()
        {
            return this.IsSuccessful.HasValue;
        }

        public string Error { get; set; }

        [JsonProperty("Adjustment")]
        public InventoryUpdate InventoryUpdate { get; set; } = new InventoryUpdate();

        /// <summary>
        /// The adjustment is written only when it has a product with a non-empty value, so the
        /// default empty InventoryUpdate is omitted.
        /// </summary>
        public bool ShouldSerializeInventoryUpdate() => InventoryUpdate != null && InventoryUpdate.Product != null && !string.IsNullOrEmpty(InventoryUpdate.Product.Value);

    }
}
