using Newtonsoft.Json;

namespace Quaberia.Ecommerce.AmazonSellerCentral.Model.Feeds_2021_06_30
{
	/// <summary>
	/// Describes the request body for the createFeedDocument operation.
	/// </summary>
	public class CreateFeedDocumentSpecification
	{
		/// <summary>
		/// Gets or sets the type of the content.
		/// </summary>
		/// <value>The type of the content.</value>
		[JsonProperty("contentType")]
		public string ContentType { get; set; }
	}
}
