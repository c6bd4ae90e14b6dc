/*
 * Sorts by one property; Direction is a non-nullable enum, so it defaults to ASCENDING.
 */
using Newtonsoft.Json;

namespace Quaberia.CRM.HubSpot.Api.Objects
{
    public class Sort
    {
        [JsonProperty("propertyName")]
        public string PropertyName { get; set; }

        [JsonProperty("direction")]
        public SortDirectionEnum Direction { get; set; }
    }
}
