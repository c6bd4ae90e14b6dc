using System.Collections.Generic;
using Newtonsoft.Json;

namespace Quaberia.Ecommerce.AmazonSellerCentral.Model.Feeds_2021_06_30
{
	/// <summary>
	/// Describes the request body for the createFeed operation.
	/// </summary>
	public class CreateFeedSpecification
	{
		/// <summary>
		/// Gets or sets the type of the feed.
		/// </summary>
		/// <value>The type of the feed.</value>
		[JsonProperty("feedType")]
		public string FeedType { get; set; }

		/// <summary>
		/// Gets or sets the identifiers of the marketplaces for which to submit the feed.
		/// </summary>
		/// <value>The marketplace identifiers.</value>
		[JsonProperty("marketplaceIds")]
		public List<string> MarketplaceIds { get; set; }

		/// <summary>
		/// Gets or sets the document identifier for the feed content.
		/// </summary>
		/// <value>The input feed document identifier.</value>
		[JsonProperty("inputFeedDocumentId")]
		public string InputFeedDocumentId { get; set; }

		/// <summary>
		/// Gets or sets the additonal options to control the requested feed's behavior.
		/// </summary>
		/// <value>The feed options.</value>
		[JsonProperty("feedOptions")]
		public Dictionary<string, string> FeedOptions { get; set; }
	}
}
