namespace Quaberia.SAAS.Brightpearl.Client
{
	using System.Collections.Generic;
	using System.Linq;
	using System.Net;

	/// <summary>
	/// Search criteria: the parameters of a resource search, sent as a query string
	/// </summary>
	public class SearchCriteria
	{
		public List<SearchParameter> Parameters { get; set; } = new List<SearchParameter>();

		public string ToQueryString()
		{
			return string.Join("&", this.Parameters.Select(p => WebUtility.UrlEncode(p.Name) + "=" + WebUtility.UrlEncode(p.Value)));
		}

		public override string ToString()
		{
			return string.Join(" and ", this.Parameters.Select(p => p.Name + "=" + p.Value));
		}

		public override bool Equals(object obj)
		{
			return obj is SearchCriteria other && other.ToQueryString() == this.ToQueryString();
		}

		public override int GetHashCode()
		{
			return this.ToQueryString().GetHashCode();
		}
	}

	/// <summary>
	/// A single search parameter: a column name and the value it must match
	/// </summary>
	public class SearchParameter
	{
		public SearchParameter(string name, string value)
		{
			this.Name = name;
			this.Value = value;
		}

		public string Name { get; set; }

		public string Value { get; set; }
	}

	/// <summary>
	/// Reads the record ids out of a search response
	/// </summary>
	public static class SearchResponseHelper
	{
		public static List<int> GetRecordIds(SearchResponse response, string idField)
		{
			var index = response.metaData.columns.FindIndex(c => c.name == idField);
			return response.results.Select(r => int.Parse(r[index])).ToList();
		}
	}

	/// <summary>
	/// Patch operation sent as one entry of a JSON patch array
	/// </summary>
	public class PatchOperation
	{
		public Objects.PatchOperationEnum op { get; set; }

		public string path { get; set; }

		public string value { get; set; }
	}

	/// <summary>
	/// Body of an authorise request
	/// </summary>
	public class AuthenticateRequest
	{
	}
}
