/*
 * Describes one associated target: its nullable numeric object ID and the association types
 * linking it to the source.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Quaberia.CRM.HubSpot.Api.Objects;

public class BatchReadAssociationsResultTo
{
	[JsonProperty("associationTypes")]
	public List<AssociationDefinition> AssociationTypes { get; set; }

	[JsonProperty("toObjectId")]
	public Int64? ToObjectId { get; set; }
}
