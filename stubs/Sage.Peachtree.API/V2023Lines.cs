// Stands in for the transaction-line members of the Sage 50 US SDK that only the 2023.0 connector
// (Quaberia.ERP.Sage50USV2023_0) calls: lines taken off a purchase invoice, and a purchase invoice
// line made from a purchase order line.
// They work on the same records and store as the rest of this stand-in.
namespace Sage.Peachtree.API
{
    public static class V2023Lines
    {
        public static void RemovePurchaseLine(this PurchaseInvoice invoice, PurchaseInvoicePurchasesLine line)
        {
            invoice.PurchasesLines.Remove(line);
        }

        public static void RemovePurchaseOrderLine(this PurchaseInvoice invoice, PurchaseInvoiceOrderLine line)
        {
            invoice.PurchaseOrderLines.Remove(line);
        }

        /// <summary>Receives the goods of a purchase order line on the invoice: the new line names the order line and takes its item, account, job and price.</summary>
        public static PurchaseInvoiceOrderLine AddOrderLine(this PurchaseInvoice invoice, PurchaseOrderLine orderLine)
        {
            var line = invoice.NewLine(invoice.PurchaseOrderLines);
            line.PurchaseOrderLineReference = EntityReference.Create<PurchaseOrderLine>(orderLine.Key.Guid);
            line.Description = orderLine.Description;
            line.AccountReference = orderLine.AccountReference;
            line.JobReference = orderLine.JobReference;
            line.InventoryItemReference = orderLine.InventoryItemReference;
            line.UnitPrice = orderLine.UnitPrice;
            return line;
        }
    }
}
