/*
 * Shared base for journal, purchase invoice, purchase order and quote lines. It holds account,
 * amount, description, a used flag, item, job, quantity and unit price.
 */
using System;

namespace Quaberia.ERP.Sage50USV2023_0.Objects {
	[Serializable()]
	public class Line : BaseObject {
		// Properties
		public string AccountReference { get; set; } 
		public decimal? Amount { get; set; } 
		public string Description { get; set; } 
		public bool? IsUsed { get; set; } 
		public string InventoryItemReference { get; set; } 
		public string JobReference { get; set; } 
		public decimal? Quantity { get; set; } 
		public decimal? UnitPrice { get; set; } 

		// Members
		public override int GetHashCode() {
			// Sums all eight fields onto the base hash. Null text counts as empty, and null
			// numbers or a null IsUsed count as 0, so an IsUsed of null hashes the same as false.
			return base.GetHashCode() + (AccountReference == null? string.Empty : AccountReference).GetHashCode() + (Amount == null ? 0 : ((decimal)Amount).GetHashCode()) + (Description == null? string.Empty : Description).GetHashCode() + (IsUsed == null ? 0 : ((bool)IsUsed).GetHashCode()) + (InventoryItemReference == null? string.Empty : InventoryItemReference).GetHashCode() + (JobReference == null? string.Empty : JobReference).GetHashCode() + (Quantity == null ? 0 : ((decimal)Quantity).GetHashCode()) + (UnitPrice == null ? 0 : ((decimal)UnitPrice).GetHashCode());
		} // GetHashCode

	} // Line
} // namespace Quaberia.ERP.Sage50USV2023_0.Objects
