/*
 * A payment line applied to an invoice, recording amount paid, discount account, discount amount,
 * invoice reference and job.
 */
using System;

namespace Quaberia.ERP.Sage50USV2023_0.Objects {
	[Serializable()]
	public class PaymentInvoiceLine : DocumentLine {
		// Properties
		public decimal? AmountPaid { get; set; } 
		public string DiscountAccountReference { get; set; } 
		public decimal? DiscountAmount { get; set; } 
		public string InvoiceReference { get; set; } 
		public string JobReference { get; set; } 

		// Members
		public override int GetHashCode() {
			// Adds these five fields to the inherited line hash. A null AmountPaid or
			// DiscountAmount adds 0, and a null reference hashes as the empty string.
			return base.GetHashCode() + (AmountPaid == null ? 0 : ((decimal)AmountPaid).GetHashCode()) + (DiscountAccountReference == null? string.Empty : DiscountAccountReference).GetHashCode() + (DiscountAmount == null ? 0 : ((decimal)DiscountAmount).GetHashCode()) + (InvoiceReference == null? string.Empty : InvoiceReference).GetHashCode() + (JobReference == null? string.Empty : JobReference).GetHashCode();
		} // GetHashCode

	} // PaymentInvoiceLine
} // namespace Quaberia.ERP.Sage50USV2023_0.Objects
