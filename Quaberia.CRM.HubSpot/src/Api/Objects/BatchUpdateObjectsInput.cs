/*
 * Describes one object to update by its ID, optionally naming the property that holds that ID. Its
 * property list is written through PropertyListConverter, not through the default list handling.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Quaberia.CRM.HubSpot.Model;
using Quaberia.CRM.HubSpot.Model.JsonConverters;

namespace Quaberia.CRM.HubSpot.Api.Objects;

public class BatchUpdateObjectsInput
{
	[JsonProperty("idProperty")]
	public string IdProperty { get; set; }

	[JsonProperty("id")]
	public string Id { get; set; }

	[JsonProperty("properties")]
	[JsonConverter(typeof(PropertyListConverter))]
	public List<Property> Properties { get; set; }
}
