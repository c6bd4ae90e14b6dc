using System.Collections.Generic;
using Newtonsoft.Json;

namespace Quaberia.SAAS.DDTrackPlus.API.Model
{
    /// <summary>
    /// An answer of the DD Track+ API that carries a list of records in its data.
    /// </summary>
    public class DDTrackPlusListResponse<T>
    {
        [JsonProperty("data")]
        public List<T> Records { get; set; }
    }
}
