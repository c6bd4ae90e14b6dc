/*
 * Abstract base adding SKU and ProductID, read from JSON ProductId.
 */
using Newtonsoft.Json;

namespace Quaberia.SAAS.Mintsoft.API.Model;

public abstract class Item : BaseMintsoftObject
{
    [JsonProperty("ProductId")]
    public long? ProductID { get; set; }
    public string SKU { get; set; }
}
