/*
 * Holds the associations found for one source object: the targets with their types, plus paging
 * data for fetching further results.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace Quaberia.CRM.HubSpot.Api.Objects;

public class BatchReadAssociationsResult
{
	[JsonProperty("from")]
	public ObjectId From { get; set; }

	[JsonProperty("paging")]
	public Paging Paging { get; set; }

	[JsonProperty("to")]
	public List<BatchReadAssociationsResultTo> To { get; set; }
}
