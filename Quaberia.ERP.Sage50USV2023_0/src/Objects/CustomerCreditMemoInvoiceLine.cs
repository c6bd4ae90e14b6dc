/*
 * Describes a credit memo line that points back to an invoice and one of its lines. It adds item,
 * job, quantity and unit price to the account, amount and description it inherits.
 */
using System;

namespace Quaberia.ERP.Sage50USV2023_0.Objects {
	[Serializable()]
	public class CustomerCreditMemoInvoiceLine : DocumentLine {
		// Properties
		public string InventoryItemReference { get; set; } 
		public string InvoiceReference { get; set; } 
		public string JobReference { get; set; } 
		public decimal? Quantity { get; set; } 
		public string SalesInvoiceLineReference { get; set; } 
		public decimal? UnitPrice { get; set; } 

		// Members
		public override int GetHashCode() {
			// Adds the hashes of these six fields to the inherited line hash. Null text hashes as
			// the empty string and null numbers add 0.
			return base.GetHashCode() + (InventoryItemReference == null? string.Empty : InventoryItemReference).GetHashCode() + (InvoiceReference == null? string.Empty : InvoiceReference).GetHashCode() + (JobReference == null? string.Empty : JobReference).GetHashCode() + (Quantity == null ? 0 : ((decimal)Quantity).GetHashCode()) + (SalesInvoiceLineReference == null? string.Empty : SalesInvoiceLineReference).GetHashCode() + (UnitPrice == null ? 0 : ((decimal)UnitPrice).GetHashCode());
		} // GetHashCode

	} // CustomerCreditMemoInvoiceLine
} // namespace Quaberia.ERP.Sage50USV2023_0.Objects
