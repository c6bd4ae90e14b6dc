/*
 * Lets a record carry an ErrorResponse, which [JsonIgnore] keeps out of JSON.
 */
using System.Xml.Serialization;
using Newtonsoft.Json;
using Quaberia.VelriRen.RestApiClient;

namespace Quaberia.VelriRen.Objects.Rest.Interfaces
{
    public interface IHasErrorResponse
    {
        [JsonIgnore]
        ErrorResponse error { get; set; }
    }
}
