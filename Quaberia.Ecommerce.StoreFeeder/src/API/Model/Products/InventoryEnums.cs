using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Quaberia.Ecommerce.StoreFeeder.API.Model.Products
{
    /// <summary>
    /// Whether an adjustment sets the stock level or changes it by the amount.
    /// </summary>
    public enum InventoryAdjustmentType
    {
        Absolute,
        Relative
    }

    /// <summary>
    /// How a stock location is named: by its ID or its reference.
    /// </summary>
    public enum InventoryUpdateLocationIDType
    {
        ID,
        Reference
    }

    /// <summary>
    /// How a product is named: by its SKU or its ID; sent by name.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum InventoryUpdateProductIDType
    {
        SKU,
        ID
    }
}
