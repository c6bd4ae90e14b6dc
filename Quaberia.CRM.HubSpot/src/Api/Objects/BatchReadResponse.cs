/*
 * Extends the result list with batch details: the request, start and completion times, a status
 * string, and an error count alongside the error details. Every one of these is nullable, so a
 * field missing from the response stays null.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Quaberia.CRM.HubSpot.Api.Objects;

public class BatchReadResponse<T> : ResultList<T>
{
	[JsonProperty("completedAt")]
	public DateTime? CompletedAt { get; set; }

	[JsonProperty("numErrors")]
	public int? NumErrors { get; set; }

	[JsonProperty("requestedAt")]
	public DateTime? RequestedAt { get; set; }

	[JsonProperty("startedAt")]
	public DateTime? StartedAt { get; set; }

	[JsonProperty("errors")]
	public List<ErrorResponse> Errors { get; set; }

	[JsonProperty("status")]
	public string Status { get; set; }

}
