/*
 * Adds a list of association types to a from/to pair.
 */
using Newtonsoft.Json;

namespace Quaberia.CRM.HubSpot.Api.Objects;

public class BatchCreateAssociationRequest : BatchCreateDefaultAssociationRequest
{
	[JsonProperty("types")]
	public AssociationType[] Types { get; set; }
}
