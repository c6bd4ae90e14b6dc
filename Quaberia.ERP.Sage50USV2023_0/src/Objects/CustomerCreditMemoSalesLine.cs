/*
 * Describes a credit memo sales line: the inherited account, amount and description, plus item,
 * job, quantity, tax type and unit price.
 */
using System;

namespace Quaberia.ERP.Sage50USV2023_0.Objects {
	[Serializable()]
	public class CustomerCreditMemoSalesLine : DocumentLine {
		// Properties
		public string InventoryItemReference { get; set; } 
		public string JobReference { get; set; } 
		public decimal? Quantity { get; set; } 
		public int? SalesTaxType { get; set; } 
		public decimal? UnitPrice { get; set; } 

		// Members
		public override int GetHashCode() {
			// A null SalesTaxType and a SalesTaxType of 0 both add 0, since an int hashes to its
			// own value.
			return base.GetHashCode() + (InventoryItemReference == null? string.Empty : InventoryItemReference).GetHashCode() + (JobReference == null? string.Empty : JobReference).GetHashCode() + (Quantity == null ? 0 : ((decimal)Quantity).GetHashCode()) + (SalesTaxType == null ? 0 : ((int)SalesTaxType).GetHashCode()) + (UnitPrice == null ? 0 : ((decimal)UnitPrice).GetHashCode());
		} // GetHashCode

	} // CustomerCreditMemoSalesLine
} // namespace Quaberia.ERP.Sage50USV2023_0.Objects
