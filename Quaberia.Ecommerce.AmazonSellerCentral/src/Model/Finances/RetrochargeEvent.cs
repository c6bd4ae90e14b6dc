using System;
using System.Collections.Generic;

namespace Quaberia.Ecommerce.AmazonSellerCentral.Model.Finances
{
	/// <summary>
	/// An event related to a Rertrocharge transaction.
	/// </summary>
	public class RetrochargeEvent
	{
		/// <summary>
		/// Gets or sets the Retrocharge event type.
		/// </summary>
		/// <value>The type of the Retrocharge event.</value>
		public string RetrochargeEventType { get; set; }

		/// <summary>
		/// Gets or sets the amazon order identifier.
		/// </summary>
		/// <value>The amazon order identifier.</value>
		public string AmazonOrderId { get; set; }

		/// <summary>
		/// Gets or sets the date the transaction was posted.
		/// </summary>
		/// <value>The posted date.</value>
		public DateTime? PostedDate { get; set; }

		/// <summary>
		/// Gets or sets the base tax value for each currency to retrocharge.
		/// </summary>
		/// <value>The base tax.</value>
		public Currency BaseTax { get; set; }

		/// <summary>
		/// Gets or sets the shipping tax value for each currency to retrocharge.
		/// </summary>
		/// <value>The shipping tax.</value>
		public Currency ShippingTax { get; set; }
		
		/// <summary>
		/// Gets or sets the name of the marketplace.
		/// </summary>
		/// <value>The name of the marketplace.</value>
		public string MarketplaceName { get; set; }

		/// <summary>
		/// Gets or sets the list of taxes withheld.
		/// </summary>
		/// <value>The retrocharge tax withheld list.</value>
		public List<TaxWithheldComponent> RetrochargeTaxWithheldList { get; set; }
	}
}
