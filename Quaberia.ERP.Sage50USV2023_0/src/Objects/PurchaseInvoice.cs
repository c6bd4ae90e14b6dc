/*
 * Holds a purchase invoice on top of the vendor fields: customer, drop-ship and waiting flags,
 * sales order number, due date, a list of invoice lines, and an order-line list tied to one
 * purchase order.
 */
using System;
using System.Xml.Serialization;

namespace Quaberia.ERP.Sage50USV2023_0.Objects {
	public class PurchaseInvoice : PurchaseTransaction {
		// Properties
		public string CustomerReference { get; set; } 
		public bool? DropShip { get; set; } 
		public bool? WaitingForBill { get; set; } 
		public string CustomerSalesOrderNumber { get; set; } 
		public DateTime? DateDue { get; set; } 
		public BaseObjectList<PurchaseInvoiceLine> PurchaseInvoiceLines { get; set; } 
		public PurchaseInvoiceOrderLineList PurchaseInvoiceOrderLines { get; set; } 

		public PurchaseInvoice() : base() {
			/* PurchaseInvoiceLines */ PurchaseInvoiceLines = new BaseObjectList<PurchaseInvoiceLine>();
			/* PurchaseInvoiceOrderLines */ PurchaseInvoiceOrderLines = new PurchaseInvoiceOrderLineList();
		} 

		// Members
		public override bool HasErrors {
			get {
				// The order-line list is asked only when the base and the invoice lines report no
				// errors.
				bool hasErrors = base.HasErrors;

				if (!hasErrors && PurchaseInvoiceLines != null)
				    hasErrors = PurchaseInvoiceLines.HasErrors();

				if (!hasErrors && PurchaseInvoiceOrderLines != null)
				    hasErrors = PurchaseInvoiceOrderLines.HasErrors();

				return hasErrors;
			}
		}

		public override int GetHashCode() {
			// A null CustomerReference adds 0 here rather than the empty string's hash.
			// WaitingForBill and CustomerSalesOrderNumber are left out. The order-line list
			// defines no GetHashCode of its own, so it adds object's hash, which is tied to the
			// instance.
			return base.GetHashCode() + (CustomerReference == null ? 0 : CustomerReference.GetHashCode()) + (DropShip == null ? 0 : ((bool)DropShip).GetHashCode()) + (DateDue == null ? DateTime.MinValue : ((DateTime)DateDue)).GetHashCode() + (PurchaseInvoiceLines == null ? 0 : PurchaseInvoiceLines.GetHashCode()) + (PurchaseInvoiceOrderLines == null ? 0 : PurchaseInvoiceOrderLines.GetHashCode());
		} // GetHashCode

	} // PurchaseInvoice
} // namespace Quaberia.ERP.Sage50USV2023_0.Objects
