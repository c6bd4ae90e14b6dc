/*
 * Holds one created association as returned: the object IDs and type IDs on both ends as strings,
 * plus the labels attached to it.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Quaberia.CRM.HubSpot.Api.Objects;

public class BatchCreateAssociationsResult
{
	[JsonProperty("fromObjectTypeId")]
	public string FromObjectTypeId { get; set; }

	[JsonProperty("toObjectId")]
	public string ToObjectId { get; set; }

	[JsonProperty("toObjectTypeId")]
	public string ToObjectTypeId { get; set; }

	[JsonProperty("fromObjectId")]
	public string FromObjectId { get; set; }

	[JsonProperty("labels")]
	public List<string> Labels { get; set; }
}
