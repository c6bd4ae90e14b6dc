/*
 * Holds a list of filters that starts empty. ToString joins each filter's own text with ' AND ',
 * so an invalid filter shows its ERROR message inside the joined string.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Quaberia.CRM.HubSpot.TypeConverters;

namespace Quaberia.CRM.HubSpot.Api.Objects;

public class FilterGroup
{
	[JsonProperty("filters")]
	[System.ComponentModel.TypeConverter(typeof(FilterListConverter))]
	public List<Filter> Filters { get; set; }

	public FilterGroup()
	{
		Filters = new List<Filter>();
	}

	public override string ToString()
	{
		if(Filters?.Count > 0)
			return string.Join(" AND ", Filters);

		return "No filters";
	}
}
