/*
 * Wraps one object ID as a JSON object with an id field.
 */
using Newtonsoft.Json;

namespace Quaberia.CRM.HubSpot.Api.Objects;

public class ObjectId
{
	[JsonProperty("id")]
	public string Id { get; set; }
}
