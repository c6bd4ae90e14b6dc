namespace Quaberia.Ecommerce.AmazonSellerCentral.Model.Feeds_2021_06_30
{
	using Quaberia.Ecommerce.AmazonSpApi.Objects;
	using Newtonsoft.Json;

	/// <summary>
	/// Describes the response object for the createFeed operation.
	/// </summary>
	public class CreateFeedResponse
	{
		/// <summary>
		/// Gets or sets the feed identifier.
		/// </summary>
		/// <value>The feed identifier.</value>
		public string FeedId { get; set; }
	}
}
