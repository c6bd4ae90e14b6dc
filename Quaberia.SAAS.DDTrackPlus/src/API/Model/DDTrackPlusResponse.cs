using Newtonsoft.Json;

namespace Quaberia.SAAS.DDTrackPlus.API.Model
{
    /// <summary>
    /// An answer of the DD Track+ API that carries one record in its data.
    /// </summary>
    public class DDTrackPlusResponse<T>
    {
        [JsonProperty("data")]
        public T Record { get; set; }
    }
}
