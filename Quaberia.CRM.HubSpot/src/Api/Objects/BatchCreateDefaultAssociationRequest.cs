/*
 * Names the two objects to associate, each by ID alone, with no type.
 */
using System.Linq;
using Newtonsoft.Json;

namespace Quaberia.CRM.HubSpot.Api.Objects;

public class BatchCreateDefaultAssociationRequest
{
	[JsonProperty("from")]
	public ObjectId From { get; set; }

	[JsonProperty("to")]
	public ObjectId To { get; set; }
}
