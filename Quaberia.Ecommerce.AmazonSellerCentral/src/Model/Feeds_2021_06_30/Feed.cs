using Quaberia.Ecommerce.AmazonSpApi.Objects;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Quaberia.Ecommerce.AmazonSellerCentral.Model.Feeds_2021_06_30
{
	/// <summary>
	/// Describes an instance of a feed.
	/// </summary>
	public class Feed
	{
		/// <summary>
		/// Gets or sets the processing status of the feed.
		/// Possible values:
		/// * CANCELLED
		/// Feed processing was cancelled. This could have been at the request of the seller (deleteFeed operation) or caused by a fatal error.
		/// * DONE
		/// Feed processing has completed.
		/// * FATAL
		/// Feed processing encountered a fatal error and could not be completed. This could result from invalid input data or an invalid feed document.
		/// * IN_PROGRESS
		/// Feed is currently being processed.
		/// * IN_QUEUE
		/// Feed has been received but processing has not yet begun.
		/// </summary>
		/// <value>The processing status.</value>
		public ProcessingStatusEnum ProcessingStatus { get; set; }

		/// <summary>
		/// Gets or sets the unique feed identifier.
		/// </summary>
		/// <value>The feed identifier.</value>
		public string FeedId { get; set; }

		/// <summary>
		/// Gets or sets the feed type.
		/// </summary>
		/// <value>The type of the feed.</value>
		public string FeedType { get; set; }

		/// <summary>
		/// Gets or sets the identifiers of the marketplaces for which the feed is submitted.
		/// </summary>
		/// <value>The marketplace identifiers.</value>
		public List<string> MarketplaceIds { get; set; }

		/// <summary>
		/// Gets or sets the date and time when the feed was created.
		/// </summary>
		/// <value>The time of the created.</value>
		public DateTime? CreatedTime { get; set; }

		/// <summary>
		/// Gets or sets the date and time when feed processing started.
		/// </summary>
		/// <value>The time of the processing start.</value>
		public DateTime? ProcessingStartTime { get; set; }

		/// <summary>
		/// Gets or sets the date and time when feed processing completed, whether successfully or with errors.
		/// </summary>
		/// <value>The time of the processing end.</value>
		public DateTime? ProcessingEndTime { get; set; }

		/// <summary>
		/// Gets or sets the document identifier of the feed processing results.
		/// </summary>
		/// <value>The result feed document identifier.</value>
		public string ResultFeedDocumentId { get; set; }

		/// <summary>
		/// Enum ProcessingStatusEnum for Processing Status
		/// </summary>
		public enum ProcessingStatusEnum
		{
			/// <summary>
			/// Enum CANCELLED for value: CANCELLED
			/// </summary>
			CANCELLED = 1,

			/// <summary>
			/// Enum DONE for value: DONE
			/// </summary>
			DONE = 2,

			/// <summary>
			/// Enum FATAL for value: FATAL
			/// </summary>
			FATAL = 3,

			/// <summary>
			/// Enum IN_PROGRESS for value: IN_PROGRESS
			/// </summary>
			IN_PROGRESS = 4,

			/// <summary>
			/// Enum IN_QUEUE for value: IN_QUEUE
			/// </summary>
			IN_QUEUE = 5
		}
	}
}
