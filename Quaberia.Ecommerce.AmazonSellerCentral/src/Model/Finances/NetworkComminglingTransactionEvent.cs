using System;

namespace Quaberia.Ecommerce.AmazonSellerCentral.Model.Finances
{
	using Quaberia.Ecommerce.AmazonSpApi.Objects;
	using Newtonsoft.Json;

	/// <summary>
	/// An event related to the Network Commingling Buyer Refund transaction.
	/// </summary>
	public class NetworkComminglingTransactionEvent
	{
		/// <summary>
		/// Gets or sets the transaction type. Valid value: BUYER_RECEIVED_PRODUCT FC_TO_FC.
		/// </summary>
		/// <value>The type of the transaction.</value>
		public string TransactionType { get; set; }

		/// <summary>
		/// Gets or sets the date the transaction was posted.
		/// </summary>
		/// <value>The posted date.</value>
		public DateTime? PostedDate { get; set; }

		/// <summary>
		/// Gets or sets the unique identifier for this transaction.
		/// </summary>
		/// <value>The net co transaction identifier.</value>
		public string NetCoTransactionID { get; set; }

		/// <summary>
		/// Gets or sets the reason for the swap. Only valid for the FC_To_FC transaction type.
		/// </summary>
		/// <value>The swap reason.</value>
		public string SwapReason { get; set; }

		/// <summary>
		/// Gets or sets the Amazon Standard Identification Number of the item for which the request was made.
		/// </summary>
		/// <value>The ASIN.</value>
		public string ASIN { get; set; }

		/// <summary>
		/// This string is the only stored and serialized form of the marketplace. The Marketplace
		/// property below is ignored by Json.NET and reads and writes through this field, so
		/// renaming or removing it changes the JSON shape and breaks the enum view.
		/// </summary>
		public string MarketplaceId { get; set; }

		/// <summary>
		/// Gets or sets the marketplace id in which the transaction occurred.
		/// </summary>
		/// <value>The marketplace.</value>
		[JsonIgnore]
		public MarketplaceEnum Marketplace
		{
			// A missing identifier maps straight to NONE without calling the conversion. An empty
			// string is not null, so it still goes through ToMarketplaceEnum.
			get { return MarketplaceId == null ? MarketplaceEnum.Unknown : MarketplaceId.ToMarketplaceEnum(); }
			// The enum keeps no state of its own. Setting it replaces MarketplaceId with whatever
			// ToMarketplaceId returns for the value.
			set { MarketplaceId = value.ToMarketplaceId(); }
		}

		/// <summary>
		/// Gets or sets the total transaction in the currency for the marketplace in which the transaction occurred, not including the value of any tax withholding.
		/// </summary>
		/// <value>The tax exclusive amount.</value>
		public Currency TaxExclusiveAmount { get; set; }

		/// <summary>
		/// Gets or sets the taxes charged to the seller.
		/// </summary>
		/// <value>The tax amount.</value>
		public Currency TaxAmount { get; set; }
	}
}
