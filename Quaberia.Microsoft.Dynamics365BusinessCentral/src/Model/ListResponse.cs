/*
 * Generic envelope for an OData list reply: the value array deserializes into Values and the
 * @odata.context string into ODataContext.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Model {
    public class ListResponse<T> {

        [JsonProperty(PropertyName = "@odata.context")]
        public string ODataContext { get; set; }
        [JsonProperty(PropertyName = "value")]
        public List<T> Values { get; set; }
    }
}
