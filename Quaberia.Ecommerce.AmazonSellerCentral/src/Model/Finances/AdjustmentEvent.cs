/*
 * Models a financial adjustment event: its type, posting time, overall amount, and a list of item
 * lines that each give a quantity, unit and total amounts, and the item's identifiers.
 */
using System;
using System.Collections.Generic;

namespace Quaberia.Ecommerce.AmazonSellerCentral.Model.Finances
{
	public class AdjustmentEvent
	{
		#region  Properties
		public string AdjustmentType { get; set; }
		public DateTime? PostedDate { get; set; }
		public Currency AdjustmentAmount { get; set; } 
		/// <summary>
		/// Each entry's Quantity is stored as text, so it must be parsed before any arithmetic with
		/// PerUnitAmount.
		/// </summary>
		public List<AdjustmentItem> AdjustmentItemList { get; set; }
		#endregion
	}

	public class AdjustmentItem
	{
		/* Contains cost of unit and quantity along with selerSKU,fnSKU and item Description */

		#region Properties
		public string Quantity { get; set; } 
		public Currency PerUnitAmount { get; set; }
		public Currency TotalAmount { get; set; }
		public string SellerSKU { get; set; }
		public string FnSKU { get; set; }
		public string ProductDescription { get; set; }
		public string ASIN { get; set; }
		#endregion
	}
}
