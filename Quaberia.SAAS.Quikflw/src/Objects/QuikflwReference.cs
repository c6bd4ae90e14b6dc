/*
 * Points to another record by its inherited Id and a string Value.
 */
using Newtonsoft.Json;

namespace Quaberia.SAAS.Quikflw.Objects
{
    public class QuikflwReference : QuikflwRecord
    {
        [JsonProperty("value")]
        public string Value { get; set; }

    }
}
