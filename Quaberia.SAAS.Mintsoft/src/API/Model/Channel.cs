/*
 * Channel record; the JSON fields Active and ClientId are read into IsActive and ClientID here.
 */
using Newtonsoft.Json;

namespace Quaberia.SAAS.Mintsoft.API.Model;

public class Channel : BaseMintsoftObject
{
    public string Name { get; set; }
    public string Description { get; set; }
    [JsonProperty("Active")] public bool? IsActive { get; set; }
    public string Logo { get; set; }
    [JsonProperty("ClientId")] public long? ClientID { get; set; }
}
