/*
 * Returns a from/to pair together with the association type applied to it.
 */
using Newtonsoft.Json;

namespace Quaberia.CRM.HubSpot.Api.Objects;

public class BatchCreateDefaultAssociationsResult : BatchCreateDefaultAssociationRequest
{
	[JsonProperty("associationSpec")]
	public AssociationType AssociationSpec { get; set; }
}
