/*
 * Wraps a list of items of any type under the JSON key "inputs".
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Quaberia.CRM.HubSpot.Api.Objects
{
    public class InputList<T>
    {
        [JsonProperty("inputs")]
        public List<T> Inputs { get; set; }
    }
}
