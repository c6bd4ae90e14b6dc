/*
 * Shared response fields: subclasses supply ID, and JSON Message and ExceptionMessage fill Error
 * and Exception.
 */
using Newtonsoft.Json;

namespace Quaberia.SAAS.Mintsoft.API.Model;

public abstract class BaseMintsoftResponseObject
{
    public abstract long? ID { get; }
    public bool? Success { get; set; }
    [JsonProperty("Message")]
    public string Error { get; set; }
    [JsonProperty("ExceptionMessage")]
    public string Exception { get; set; }
}
