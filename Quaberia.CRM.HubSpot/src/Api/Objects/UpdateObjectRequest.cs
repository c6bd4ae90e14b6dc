/*
 * Carries the property values for an update under "properties", written by PropertyListConverter
 * instead of default list serialization.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using Quaberia.CRM.HubSpot.Model;
using Quaberia.CRM.HubSpot.Model.JsonConverters;

namespace Quaberia.CRM.HubSpot.Api.Objects
{
    public class UpdateObjectRequest
    {
        [JsonProperty("properties")]
        [JsonConverter(typeof(PropertyListConverter))]
        public List<Property> Properties { get; set; }
    }
}
