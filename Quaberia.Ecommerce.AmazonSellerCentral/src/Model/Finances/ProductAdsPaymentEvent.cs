using System;

namespace Quaberia.Ecommerce.AmazonSellerCentral.Model.Finances
{
	/// <summary>
	/// An event related to a Sponsored Ads transaction.
	/// </summary>
	public class ProductAdsPaymentEvent
	{
		/// <summary>
		/// Gets or sets the date the transaction was posted.
		/// </summary>
		/// <value>The posted date.</value>
		public DateTime? PostedDate { get; set; }

		/// <summary>
		/// Gets or sets the transaction type.
		/// </summary>
		/// <value>The type of the transaction.</value>
		public string TransactionType { get; set; }

		/// <summary>
		/// Gets or sets the invoice id.
		/// </summary>
		/// <value>The invoice id. Use this value in the Sponsored Products API operation, listInvoices to retrieve the invoice that provides the billing details for all transactions within a billing period.</value>
		public string InvoiceId { get; set; }

		/// <summary>
		/// Gets or sets the base value.
		/// </summary>
		/// <value>The base value.</value>
		public Currency BaseValue { get; set; }

		/// <summary>
		/// Gets or sets the tax value.
		/// </summary>
		/// <value>The tax value.</value>
		public Currency TaxValue { get; set; }

		/// <summary>
		/// Gets or sets the transaction value.
		/// </summary>
		/// <value>The transaction value.</value>
		public Currency TransactionValue { get; set; }
	}
}
