using System;
using System.Collections.Generic;

namespace Quaberia.Ecommerce.AmazonSellerCentral.Model.Finances
{
	/// <summary>
	/// Describes information about removal shipment.
	/// </summary>
	public class RemovalShipmentEvent
	{
		/// <summary>
		/// Gets or sets the posted date.
		/// </summary>
		/// <value>The posted date.</value>
		public DateTime? PostedDate { get; set; }

		/// <summary>
		/// Gets or sets the order id.
		/// </summary>
		/// <value>The order id.</value>
		public string OrderId { get; set; }

		/// <summary>
		/// Gets or sets the transaction type.
		/// </summary>
		/// <value>The type of the transaction.</value>
		public string TransactionType { get; set; }

		/// <summary>
		/// Gets or sets the removal shipment item list.
		/// </summary>
		/// <value>The removal shipment item list.</value>
		public List<RemovalShipmentItem> RemovalShipmentItemList { get; set; }
	}
}
