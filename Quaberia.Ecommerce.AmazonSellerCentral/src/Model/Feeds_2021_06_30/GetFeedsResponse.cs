using System.Collections.Generic;

namespace Quaberia.Ecommerce.AmazonSellerCentral.Model.Feeds_2021_06_30
{
	using Quaberia.Ecommerce.AmazonSpApi.Objects;
	using Newtonsoft.Json;

	/// <summary>
	/// Describes the response object for the getFeeds operation.
	/// </summary>
	public class GetFeedsResponse
	{
		/// <summary>
		/// Gets or sets the list of feeds.
		/// </summary>
		/// <value>The feeds.</value>
		public List<Feed> Feeds { get; set; }

		/// <summary>
		/// Gets or sets the base-64 encoded value that you can use to retrieve the next page of results.
		/// If this is null, there are no additional results to returned for the request.
		/// </summary>
		/// <value>The next token.</value>
		public string NextToken { get; set; }
	}
}
