/*
 * Wraps any payload so that Json.NET serializes it under a JSON property named Patch.
 */
using Newtonsoft.Json;

namespace Quaberia.SAAS.Workbook.Objects
{
    public class PatchRequest<T>
    {
        [JsonProperty(PropertyName = "Patch")]
        public T Obj { get; set; }

        public PatchRequest(T Obj) {
            this.Obj = Obj;
        }
    }
}
