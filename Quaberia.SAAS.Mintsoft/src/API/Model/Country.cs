/*
 * Country record whose JSON fields Code and Code3 are read into ISOCode2 and ISOCode3.
 */
using Newtonsoft.Json;

namespace Quaberia.SAAS.Mintsoft.API.Model;

public class Country : BaseMintsoftObject
{
    public string Name { get; set; }
    [JsonProperty("Code")]
    public string ISOCode2 { get; set; }
    [JsonProperty("Code3")]
    public string ISOCode3 { get; set; }
}
