/*
 * Lists the object IDs to read in one call, with the properties to return, the properties to
 * return with history, an optional idProperty and an archived flag.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Quaberia.CRM.HubSpot.Api.Objects;

public class BatchReadObjectsRequest : InputList<ObjectId>
{
	[JsonProperty("propertiesWithHistory")]
	public List<string> PropertiesWithHistory { get; set; }

	[JsonProperty("idProperty")]
	public string IdProperty { get; set; }

	[JsonProperty("properties")]
	public List<string> Properties { get; set; }

	[JsonProperty("archived")]
	public bool? Archived { get; set; }
}
