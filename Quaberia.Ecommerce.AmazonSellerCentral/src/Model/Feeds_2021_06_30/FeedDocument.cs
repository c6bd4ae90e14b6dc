using System;

namespace Quaberia.Ecommerce.AmazonSellerCentral.Model.Feeds_2021_06_30
{
	using Quaberia.Ecommerce.AmazonSpApi.Objects;
	using Newtonsoft.Json;

	/// <summary>
	/// Describes a feed document.
	/// </summary>
	public class FeedDocument
	{
		/// <summary>
		/// Gets or sets the compression algorithm of the document file.
		/// </summary>
		/// <value>The compression algorithm.</value>
		public CompressionAlgorithmEnum? CompressionAlgorithm { get; set; }

		/// <summary>
		/// Gets or sets the feed document identifier.
		/// </summary>
		/// <value>The feed document identifier.</value>
		public string FeedDocumentId { get; set; }

		/// <summary>
		/// Gets or sets the presigned URL for the feed document.
		/// </summary>
		/// <value>The URL.</value>
		public string Url { get; set; }

		/// <summary>
		/// Enum CompressionAlgorithmEnum for compressionAlgorithm
		/// </summary>
		public enum CompressionAlgorithmEnum
		{
			/// <summary>
			/// Enum GZIP for value: GZIP
			/// </summary>
			GZIP = 1
		}
	}
}
