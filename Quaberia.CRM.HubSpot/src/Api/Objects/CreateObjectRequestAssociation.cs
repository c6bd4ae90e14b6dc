/*
 * Links a new object to an existing one by ID and lists the association types to apply.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Quaberia.CRM.HubSpot.Api.Objects;

public class CreateObjectRequestAssociation
{
	[JsonProperty("types")]
	public List<AssociationType> Types { get; set; }

	[JsonProperty("to")]
	public ObjectId To { get; set; }
}
