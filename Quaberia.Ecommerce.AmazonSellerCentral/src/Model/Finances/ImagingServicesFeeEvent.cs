using System;
using System.Collections.Generic;

namespace Quaberia.Ecommerce.AmazonSellerCentral.Model.Finances
{
	/// <summary>
	/// An event related to the Imaging Services transaction.
	/// </summary>
	public class ImagingServicesFeeEvent
	{
		/// <summary>
		/// Gets or sets the imaging request billing item identifier.
		/// </summary>
		/// <value>The imaging request billing item identifier.</value>
		public string ImagingRequestBillingItemID { get; set; }

		/// <summary>
		/// Gets or sets the Amazon Standard Identification Number of the item for which the request was made.
		/// </summary>
		/// <value>The ASIN.</value>
		public string ASIN { get; set; }

		/// <summary>
		/// Gets or sets the date the transaction was posted.
		/// </summary>
		/// <value>The posted date.</value>
		public DateTime? PostedDate { get; set; }

		/// <summary>
		/// Gets or sets the fee component.
		/// </summary>
		/// <value>The fee list.</value>
		public List<FeeComponent> FeeList { get; set; }
	}
}
