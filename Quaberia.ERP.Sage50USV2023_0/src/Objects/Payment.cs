/*
 * Holds a vendor payment: date sent, accounts, method, memo, an optional main address, and two
 * line lists for expense lines and invoice lines.
 */
using System;

namespace Quaberia.ERP.Sage50USV2023_0.Objects {
	[Serializable()]
	public class Payment : BaseTransaction {
		// Properties
		public string VendorReference { get; set; } 
		public DateTime? DateSent { get; set; } 
		public string DiscountAccountReference { get; set; } 
		public string ElectronicIdentifier { get; set; } 
		public string FundingAccount { get; set; } 
		public NameAndAddress MainAddress { get; set; } 
		public string Memo { get; set; } 
		public string PaymentMethod { get; set; } 
		public BaseObjectList<PaymentExpenseLine> PaymentExpenseLines { get; set; } 
		public BaseObjectList<PaymentInvoiceLine> PaymentInvoiceLines { get; set; } 

		/// <summary>
		/// Both line lists start empty, so lines can be added without a null check. MainAddress
		/// stays null until it is set.
		/// </summary>
		public Payment() : base() {
			/* PaymentExpenseLines */ PaymentExpenseLines = new BaseObjectList<PaymentExpenseLine>();
			/* PaymentInvoiceLines */ PaymentInvoiceLines = new BaseObjectList<PaymentInvoiceLine>();
		} 

		// Members
		public override bool HasErrors {
			get {
				// The lists are checked in turn only while no error has been found, so the outcome
				// matches base || expense || invoice. MainAddress is not part of this check.
				bool hasErrors = base.HasErrors;

				if (!hasErrors && PaymentExpenseLines != null)
				    hasErrors = PaymentExpenseLines.HasErrors();

				if (!hasErrors && PaymentInvoiceLines != null)
				    hasErrors = PaymentInvoiceLines.HasErrors();

				return hasErrors;
			}
		}

		public override int GetHashCode() {
			// A null DateSent hashes as DateTime.MinValue, so null and MinValue give the same
			// term. MainAddress and both line lists add their own hashes, or 0 when null.
			return base.GetHashCode() + (VendorReference == null? string.Empty : VendorReference).GetHashCode() + (DateSent == null ? DateTime.MinValue : ((DateTime)DateSent)).GetHashCode() + (DiscountAccountReference == null? string.Empty : DiscountAccountReference).GetHashCode() + (ElectronicIdentifier == null? string.Empty : ElectronicIdentifier).GetHashCode() + (FundingAccount == null? string.Empty : FundingAccount).GetHashCode() + (MainAddress == null ? 0 : MainAddress.GetHashCode()) + (Memo == null? string.Empty : Memo).GetHashCode() + (PaymentMethod == null? string.Empty : PaymentMethod).GetHashCode() + (PaymentExpenseLines == null ? 0 : PaymentExpenseLines.GetHashCode()) + (PaymentInvoiceLines == null ? 0 : PaymentInvoiceLines.GetHashCode());
		} // GetHashCode

	} // Payment
} // namespace Quaberia.ERP.Sage50USV2023_0.Objects
