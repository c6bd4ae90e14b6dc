/*
 * Courier service record; JSON CourierServiceTypeId maps to CourierServiceTypeID, and the JSON
 * field ActiveB supplies IsActive.
 */
using Newtonsoft.Json;

namespace Quaberia.SAAS.Mintsoft.API.Model;

public class CourierService : BaseMintsoftObject
{
    [JsonProperty("CourierServiceTypeId")]
    public long? CourierServiceTypeID { get; set; }
    public string Name { get; set; }
    public string TrackingURL { get; set; }
    [JsonProperty("ActiveB")]
    public bool? IsActive { get; set; }
}
