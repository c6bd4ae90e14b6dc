/*
 * Carries a customer credit memo as a transaction with customer, tax, freight and note fields,
 * plus two line lists: one of invoice lines and one of sales lines. HasErrors and GetHashCode each
 * start from the base transaction and then fold in both lists. Errors reported by either list mark
 * the memo, and any change in a list changes the memo's hash.
 */
using System;

namespace Quaberia.ERP.Sage50USV2023_0.Objects {
	[Serializable()]
	public class CustomerCreditMemo : BaseTransaction {
		// Properties
		public string CustomerReference { get; set; } 
		public string SalesRepresentativeReference { get; set; } 
		public decimal? AmountDue { get; set; } 
		public string CustomerNote { get; set; } 
		public string CustomerPurchaseOrderNumber { get; set; } 
		public DateTime? DateDue { get; set; } 
		public DateTime? DiscountDate { get; set; } 
		public string FreightAccountReference { get; set; } 
		public decimal? FreightAmount { get; set; } 
		public bool? PrintCustomerNoteAfterLineItems { get; set; } 
		public string ReturnAuthorization { get; set; } 
		public decimal? SalesTaxAmount { get; set; } 
		public string SalesTaxCodeReference { get; set; } 
		public string StatementNote { get; set; } 
		public BaseObjectList<CustomerCreditMemoInvoiceLine> CustomerCreditMemoInvoiceLines { get; set; } 
		public BaseObjectList<CustomerCreditMemoSalesLine> CustomerCreditMemoSalesLines { get; set; } 

		/// <summary>
		/// Both lists start empty rather than null, so lines can be added at once. A list later set
		/// to null is skipped by HasErrors and hashes as 0.
		/// </summary>
		public CustomerCreditMemo() : base() {
			/* CustomerCreditMemoInvoiceLines */ CustomerCreditMemoInvoiceLines = new BaseObjectList<CustomerCreditMemoInvoiceLine>();
			/* CustomerCreditMemoSalesLines */ CustomerCreditMemoSalesLines = new BaseObjectList<CustomerCreditMemoSalesLine>();
		} 

		// Members
		public override bool HasErrors {
			get {
				bool hasErrors = base.HasErrors;

				// Each list is asked only while nothing has failed yet, so the sales lines go
				// unchecked once the base or the invoice lines report an error. The result equals
				// base || invoice || sales.
				if (!hasErrors && CustomerCreditMemoInvoiceLines != null)
				    hasErrors = CustomerCreditMemoInvoiceLines.HasErrors();

				if (!hasErrors && CustomerCreditMemoSalesLines != null)
				    hasErrors = CustomerCreditMemoSalesLines.HasErrors();

				return hasErrors;
			}
		}

		public override int GetHashCode() {
			// Sums every property's hash. A null string counts as the empty string, so a null note
			// and an empty note hash alike. A null value counts as 0, so a null
			// PrintCustomerNoteAfterLineItems adds the same 0 as false.
			return base.GetHashCode() + (CustomerReference == null? string.Empty : CustomerReference).GetHashCode() + (SalesRepresentativeReference == null? string.Empty : SalesRepresentativeReference).GetHashCode() + (AmountDue == null ? 0 : ((decimal)AmountDue).GetHashCode()) + (CustomerNote == null? string.Empty : CustomerNote).GetHashCode() + (CustomerPurchaseOrderNumber == null? string.Empty : CustomerPurchaseOrderNumber).GetHashCode() + (DateDue == null ? 0 : ((DateTime)DateDue).GetHashCode()) + (DiscountDate == null ? 0 : ((DateTime)DiscountDate).GetHashCode()) + (FreightAccountReference == null? string.Empty : FreightAccountReference).GetHashCode() + (FreightAmount == null ? 0 : ((decimal)FreightAmount).GetHashCode()) + (PrintCustomerNoteAfterLineItems == null ? 0 : ((bool)PrintCustomerNoteAfterLineItems).GetHashCode()) + (ReturnAuthorization == null? string.Empty : ReturnAuthorization).GetHashCode() + (SalesTaxAmount == null ? 0 : ((decimal)SalesTaxAmount).GetHashCode()) + (SalesTaxCodeReference == null? string.Empty : SalesTaxCodeReference).GetHashCode() + (StatementNote == null? string.Empty : StatementNote).GetHashCode() + (CustomerCreditMemoInvoiceLines == null ? 0 : CustomerCreditMemoInvoiceLines.GetHashCode()) + (CustomerCreditMemoSalesLines == null ? 0 : CustomerCreditMemoSalesLines.GetHashCode());
		} // GetHashCode

	} // CustomerCreditMemo
} // namespace Quaberia.ERP.Sage50USV2023_0.Objects
