/*
 * Names one source object by ID, plus an optional paging cursor to resume from.
 */
using Newtonsoft.Json;

namespace Quaberia.CRM.HubSpot.Api.Objects;

public class BatchReadAssociationsRequestInput
{
	[JsonProperty("id")]
	public string Id { get; set; }

	[JsonProperty("after")]
	public string After { get; set; }
}
