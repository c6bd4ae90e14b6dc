/*
 * Paging metadata from list replies; ImportShipments keeps fetching while Pages is greater than
 * the current page, so a null Pages stops it after one page.
 */
namespace Quaberia.SAAS.Shiptheory.Model
{
	using Newtonsoft.Json;

	public class PaginationInfo
	{
		[JsonProperty("page")]
		public int? Page { get; set; }

		[JsonProperty("pages")]
		public int? Pages { get; set; }

		[JsonProperty("results")]
		public int? Results { get; set; }

		[JsonProperty("results_per_page")]
		public int? ResultsPerPage { get; set; }

		[JsonProperty("limit")]
		public int? Limit { get; set; }
	}
}
