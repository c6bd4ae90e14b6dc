using System;
using System.Collections.Generic;

namespace Quaberia.Ecommerce.AmazonSellerCentral.Model.Finances
{
	/// <summary>
	/// An event related to a Pay With Amazon transaction.
	/// </summary>
	public class PayWithAmazonEvent
	{
		/// <summary>
		/// Gets or sets the seller order identifier.
		/// </summary>
		/// <value>The seller order identifier.</value>
		public string SellerOrderId { get; set; }

		/// <summary>
		/// Gets or sets the date the transaction was posted.
		/// </summary>
		/// <value>The transaction posted date.</value>
		public DateTime? TransactionPostedDate { get; set; }

		/// <summary>
		/// Gets or sets the business object type.
		/// </summary>
		/// <value>The business object type. Possible values: Order, Refund.</value>
		public string BusinessObjectType { get; set; }

		/// <summary>
		/// Gets or sets the sales channel for the first item in the order.
		/// </summary>
		/// <value>The sales channel.</value>
		public string SalesChannel { get; set; }

		/// <summary>
		/// Gets or sets the charge component.
		/// </summary>
		/// <value>The charge.</value>
		public ChargeComponent Charge { get; set; }

		/// <summary>
		/// Gets or sets the fee component.
		/// </summary>
		/// <value>The fee list.</value>
		public List<FeeComponent> FeeList { get; set; }

		/// <summary>
		/// Gets or sets the payment amount type.
		/// </summary>
		/// <value>The payment amount type. Possible values: Principal, Tax, Shipping.</value>
		public string PaymentAmountType { get; set; }

		/// <summary>
		/// Gets or sets the amount description.
		/// </summary>
		/// <value>The amount description. Possible values: Principal, Tax, Shipping, Refund, Promotion.</value>
		public string AmountDescription { get; set; }

		/// <summary>
		/// Gets or sets the fulfillment channel.
		/// </summary>
		/// <value>The fulfillment channel.> Possible values: MFN - fulfilled by seller. AFN - fulfilled by Amazon.</value>
		public string FulfillmentChannel { get; set; }

		/// <summary>
		/// Gets or sets the name of the store for this order.
		/// </summary>
		/// <value>The name of the store.</value>
		public string StoreName { get; set; }
	}
}
