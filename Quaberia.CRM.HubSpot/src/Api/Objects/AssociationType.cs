/*
 * Holds one association's category and its numeric type ID.
 */
using Newtonsoft.Json;

namespace Quaberia.CRM.HubSpot.Api.Objects;

public class AssociationType
{
	[JsonProperty("associationCategory")]
	public string AssociationCategory { get; set; }

	[JsonProperty("associationTypeId")]
	public long? AssociationTypeId { get; set; }
}
