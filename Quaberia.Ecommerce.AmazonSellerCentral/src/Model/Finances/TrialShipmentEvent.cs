using System;
using System.Collections.Generic;

namespace Quaberia.Ecommerce.AmazonSellerCentral.Model.Finances
{
	/// <summary>
	/// An event related to a Trial shipment.
	/// </summary>
	public class TrialShipmentEvent
	{
		/// <summary>
		/// Gets or sets the amazon order identifier.
		/// </summary>
		/// <value>The amazon order identifier. Use this value in the Orders API operation, getOrder, to return information about an order.</value>
		public string AmazonOrderId { get; set; }

		/// <summary>
		/// Gets or sets the financial event group identifier.
		/// </summary>
		/// <value>The financial event group identifier.</value>
		public string FinancialEventGroupId { get; set; }

		/// <summary>
		/// Gets or sets the date the transaction was posted.
		/// </summary>
		/// <value>The posted date.</value>
		public DateTime? PostedDate { get; set; }

		/// <summary>
		/// Gets or sets the Stock Keeping Unit.
		/// </summary>
		/// <value>The sku.</value>
		public string SKU { get; set; }

		/// <summary>
		/// Gets or sets the fee component.
		/// </summary>
		/// <value>The fee list.</value>
		public List<FeeComponent> FeeList { get; set; }
	}
}
