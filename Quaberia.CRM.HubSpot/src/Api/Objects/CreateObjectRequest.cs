using System.Collections.Generic;
using Newtonsoft.Json;
using Quaberia.CRM.HubSpot.Model;
using Quaberia.CRM.HubSpot.Model.JsonConverters;

namespace Quaberia.CRM.HubSpot.Api.Objects;

/// <summary>
/// Body for creating one record with its properties and initial associations.
/// </summary>
public class CreateObjectRequest
{
	[JsonProperty("associations")]
	public List<CreateObjectRequestAssociation> Associations { get; set; }

	/// <summary>
	/// Properties go through PropertyListConverter to take the API's properties form.
	/// </summary>
	[JsonProperty("properties")]
	[JsonConverter(typeof(PropertyListConverter))]
	public List<Property> Properties { get; set; }

	/// <summary>
	/// Returned on the result created from this input, which matches a batch's results to its inputs.
	/// </summary>
	[JsonProperty("objectWriteTraceId")]
	public string ObjectWriteTraceId { get; set; }
}
