using System;

namespace Quaberia.Ecommerce.AmazonSellerCentral.Model.Finances
{
	using Quaberia.Ecommerce.AmazonSpApi.Objects;
	using Newtonsoft.Json;

	/// <summary>
	/// An event related to a SolutionProviderCredit transaction.
	/// </summary>
	public class SolutionProviderCreditEvent
	{
		/// <summary>
		/// Gets or sets the provider transaction type.
		/// </summary>
		/// <value>The type of the provider transaction. Valid values: OneTimeServiceFee, MonthlySubscriptionServiceFee.</value>
		public string ProviderTransactionType { get; set; }

		/// <summary>
		/// Gets or sets the seller order identifier.
		/// </summary>
		/// <value>The seller order identifier.</value>
		public string SellerOrderId { get; set; }

		/// <summary>
		/// The raw marketplace identifier is the field that is serialized. Marketplace is a
		/// JsonIgnore view over it, so this string must stay a settable public property for the
		/// value to survive a JSON round trip.
		/// </summary>
		public string MarketplaceId { get; set; }

		/// <summary>
		/// Gets or sets the marketplace identifier in which the transaction occurred.
		/// </summary>
		/// <value>The marketplace identifier.</value>
		[JsonIgnore]
		public MarketplaceEnum Marketplace
		{
			// A null MarketplaceId yields NONE and skips ToMarketplaceEnum. Any other value,
			// including an empty string, is handed to the extension for conversion.
			get { return MarketplaceId == null ? MarketplaceEnum.Unknown : MarketplaceId.ToMarketplaceEnum(); }
			// Writing the enum overwrites the stored identifier, so later reads of MarketplaceId
			// and Marketplace both reflect the last value set through either property.
			set { MarketplaceId = value.ToMarketplaceId(); }
		}

		/// <summary>
		/// Gets or sets the marketplace country code.
		/// </summary>
		/// <value>The marketplace country code.</value>
		public string MarketplaceCountryCode { get; set; }

		/// <summary>
		/// Gets or sets the seller identifier.
		/// </summary>
		/// <value>The seller identifier.</value>
		public string SellerId { get; set; }

		/// <summary>
		/// Gets or sets the name of the seller store.
		/// </summary>
		/// <value>The name of the seller store.</value>
		public string SellerStoreName { get; set; }

		/// <summary>
		/// Gets or sets the provider identifier.
		/// </summary>
		/// <value>The provider identifier.</value>
		public string ProviderId { get; set; }

		/// <summary>
		/// Gets or sets the name of the provider store.
		/// </summary>
		/// <value>The name of the provider store.</value>
		public string ProviderStoreName { get; set; }

		/// <summary>
		/// Gets or sets the transaction amount.
		/// </summary>
		/// <value>The transaction amount.</value>
		public Currency TransactionAmount { get; set; }

		/// <summary>
		/// Gets or sets the transaction creation date.
		/// </summary>
		/// <value>The transaction creation date.</value>
		public DateTime? TransactionCreationDate { get; set; }
	}
}
