/*
 * Exposes creation and last-update timestamps, mapped to the JSON fields created and last_updated.
 */
using Newtonsoft.Json;
using System;

namespace Quaberia.SAAS.Quikflw.Interfaces
{
    public interface ITrackable
    {
        [JsonProperty("created")]
        DateTime CreatedDate { get; set; }
        [JsonProperty("last_updated")]
        DateTime LastUpdated { get; set; }
    }
}
