namespace Quaberia.Ecommerce.AmazonSellerCentral.Model.Feeds_2021_06_30
{
	using Quaberia.Ecommerce.AmazonSpApi.Objects;
	using Newtonsoft.Json;

	/// <summary>
	/// Describes the response object for the createFeedDocument operation.
	/// </summary>
	public class CreateFeedDocumentResponse
	{
		/// <summary>
		/// Gets or sets the identifier for the feed document.
		/// </summary>
		/// <value>The feed document identifier.</value>
		public string FeedDocumentId { get; set; }
		
		/// <summary>
		/// Gets or sets the presigned URL to use to upload the feed content.
		/// </summary>
		/// <value>The URL.</value>
		public string Url { get; set; }
	}
}
