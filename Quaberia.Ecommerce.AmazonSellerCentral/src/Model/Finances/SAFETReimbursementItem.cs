using System.Collections.Generic;

namespace Quaberia.Ecommerce.AmazonSellerCentral.Model.Finances
{
	/// <summary>
	/// Describes a reimbursement item.
	/// </summary>
	public class SAFETReimbursementItem
	{
		/// <summary>
		/// Gets or sets the item charge list.
		/// </summary>
		/// <value>The item charge list.</value>
		public List<ChargeComponent> ItemChargeList { get; set; }

		/// <summary>
		/// Gets or sets the product description for each currency.
		/// </summary>
		/// <value>The product description.</value>
		public string ProductDescription { get; set; }

		/// <summary>
		/// Gets or sets the number of items in the stock.
		/// </summary>
		/// <value>The quantity.</value>
		public string Quantity { get; set; }
	}
}
