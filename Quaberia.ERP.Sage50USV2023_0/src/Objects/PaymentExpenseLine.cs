/*
 * An expense line on a payment, adding item, job, quantity, tax type and unit price to the
 * inherited account, amount and description.
 */
using System;

namespace Quaberia.ERP.Sage50USV2023_0.Objects {
	[Serializable()]
	public class PaymentExpenseLine : DocumentLine {
		// Properties
		public string InventoryItemReference { get; set; } 
		public string JobReference { get; set; } 
		public decimal? Quantity { get; set; } 
		public int? SalesTaxType { get; set; } 
		public decimal? UnitPrice { get; set; } 

		// Members
		public override int GetHashCode() {
			// Null text hashes as the empty string. A null quantity, price or tax type adds 0.
			return base.GetHashCode() + (InventoryItemReference == null? string.Empty : InventoryItemReference).GetHashCode() + (JobReference == null? string.Empty : JobReference).GetHashCode() + (Quantity == null ? 0 : ((decimal)Quantity).GetHashCode()) + (SalesTaxType == null ? 0 : ((int)SalesTaxType).GetHashCode()) + (UnitPrice == null ? 0 : ((decimal)UnitPrice).GetHashCode());
		} // GetHashCode

	} // PaymentExpenseLine
} // namespace Quaberia.ERP.Sage50USV2023_0.Objects
