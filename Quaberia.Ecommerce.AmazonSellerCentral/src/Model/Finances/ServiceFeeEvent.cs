using System.Collections.Generic;

namespace Quaberia.Ecommerce.AmazonSellerCentral.Model.Finances
{
	/// <summary>
	/// An event related to a ServiceFee transaction, which originates from Amazon fees related to I2A services.
	/// </summary>
	public class ServiceFeeEvent
	{
		/// <summary>
		/// Gets or sets the amazon order identifier.
		/// </summary>
		/// <value>The amazon order identifier.</value>
		public string AmazonOrderId { get; set; }

		/// <summary>
		/// Gets or sets the reason for the fee.
		/// </summary>
		/// <value>The fee reason.</value>
		public string FeeReason { get; set; }

		/// <summary>
		/// Gets or sets the list of fees charged to the seller.
		/// </summary>
		/// <value>The fee list.</value>
		public List<FeeComponent> FeeList { get; set; }

		/// <summary>
		/// Gets or sets the seller SKU.
		/// </summary>
		/// <value>The seller SKU.</value>
		public string SellerSKU { get; set; }

		/// <summary>
		/// Gets or sets the fulfillment network SKU.
		/// </summary>
		/// <value>The FnS KU.</value>
		public string FnSKU { get; set; }

		/// <summary>
		/// Gets or sets the fee description.
		/// </summary>
		/// <value>The fee description.</value>
		public string FeeDescription { get; set; }

		/// <summary>
		/// Gets or sets the Amazon Standard Identification Number of the item for which the fee was applied.
		/// </summary>
		/// <value>The ASIN.</value>
		public string ASIN { get; set; }
	}
}
