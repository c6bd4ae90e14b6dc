/*
 * Converts Sage 50 purchase invoices into exported invoice objects. Connect opens the base
 * connection and creates the customer, job, purchase order line and purchase order lookups only if
 * that connection succeeds. ProcessRecord calls these lookups, so it must run after a successful
 * Connect, or the first lookup call throws on a null field. GetList supplies the invoices.
 * ProcessRecord fills the common fields through the base class, resolves references to ids, then
 * builds purchase lines and order lines through the two private line helpers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sage.Peachtree.API;
using Sage.Peachtree.API.Collections.Generic;
using Quaberia.Core.Exceptions;
using Quaberia.Core.Objects;
using Quaberia.ERP.Sage50USV2023_0.Extensions;
using Quaberia.ERP.Sage50USV2023_0.Lookups;

namespace Quaberia.ERP.Sage50USV2023_0.Tasks
{
    public class ExportPurchaseInvoicesRuntime :
        BaseExportPurchaseDocumentRuntime<PurchaseInvoice, Objects.PurchaseInvoice>
    {
        /// <summary>
        /// These lookups stay null until Connect succeeds. The vendor, account and inventory item
        /// lookups used next to them come from the base runtime.
        /// </summary>
        private Quaberia.ERP.Sage50USV2023_0.Lookups.CustomerLookup CustomerLookup = null;
        private Quaberia.ERP.Sage50USV2023_0.Lookups.JobLookup JobLookup = null;
        private Quaberia.ERP.Sage50USV2023_0.Lookups.PurchaseOrderLineLookup PurchaseOrderLineLookup = null;
        private Quaberia.ERP.Sage50USV2023_0.Lookups.PurchaseOrderLookup PurchaseOrderLookup = null;

        ~ExportPurchaseInvoicesRuntime()
        {
            this.CustomerLookup = null;
            this.JobLookup = null;
            this.PurchaseOrderLineLookup = null;
            this.PurchaseOrderLookup = null;
        }

        public override bool Connect()
        {
            var _result = base.Connect();

            if (_result)
            {
                this.CustomerLookup = ( ( Sage.Peachtree.API.Company ) this.Connection.Company).CustomerLookup();
                this.JobLookup = ( ( Sage.Peachtree.API.Company ) this.Connection.Company ).JobLookup();
                this.PurchaseOrderLineLookup = ( ( Sage.Peachtree.API.Company ) this.Connection.Company ).PurchaseOrderLineLookup();
                this.PurchaseOrderLookup = ( ( Sage.Peachtree.API.Company ) this.Connection.Company ).PurchaseOrderLookup();
            }

            return _result;
        }

        public override EntityList<PurchaseInvoice> GetList()
        {
            return ((Sage.Peachtree.API.Company)this.Connection.Company).Factories.PurchaseInvoiceFactory.List();
        }

        public override Objects.PurchaseInvoice ProcessRecord(PurchaseInvoice record)
        {
            var _obj = base.ProcessRecord(record);

            // An unresolved reference gives a null Id, which is stored as an empty string, so the
            // exported field is never null.
            _obj.VendorReference = this.m_VendorLookup.FromReference(record.VendorReference).Id ?? string.Empty;
            _obj.CustomerReference = this.CustomerLookup.FromReference(record.CustomerReference).Id ?? string.Empty;
            _obj.ShipToAddress = this.GetNameAndAddress(record.ShipToAddress);
            _obj.DateDue = record.DateDue;
            _obj.DropShip = record.DropShip;
            // Any nonzero value counts as waiting: 0 gives false, while 1 or any other value gives
            // true.
            _obj.WaitingForBill = record.WaitingForBill == 0 ? false : true;
            _obj.CustomerSalesOrderNumber = record.CustomerSalesOrderNumber;
            // Rounded to two places with Math.Round's midpoint-to-even default; for example,
            // 12.3456 becomes 12.35.
            _obj.DiscountAmount = Math.Round(record.DiscountAmount, 2);
            _obj.TermsDescription = record.TermsDescription;
            _obj.ShipVia = record.ShipVia;
            _obj.AccountReference = this.m_AccountLookup.FromReference(record.AccountReference).Id ?? string.Empty;
            _obj.InternalNote = record.InternalNote;
            _obj.PrintVendorNoteAfterLineItems = record.PrintVendorNoteAfterLineItems;

            //PURCHASE LINES...
            foreach (PurchaseInvoicePurchasesLine m_PurchaseInvoicePurchasesLine in record.ApplyToPurchasesLines)
                _obj.PurchaseInvoiceLines.Add(this.GetPurchaseInvoiceLine(m_PurchaseInvoicePurchasesLine));

            _obj.VendorNote = record.VendorNote;

            //ORDER LINES...
            if (record.ApplyToPurchaseOrderLines != null && record.ApplyToPurchaseOrderLines.Count > 0)
            {
                PurchaseInvoiceOrderLine m_PurchaseInvoiceOrderLine = record.ApplyToPurchaseOrderLines.First();
                PurchaseOrderLineLookupResult m_PurchaseOrderLineLookup = this.PurchaseOrderLineLookup.FromReference(m_PurchaseInvoiceOrderLine.PurchaseOrderLineReference);
                // When the line lookup has no value, the order stays null. The header fields below
                // are then skipped, but the order lines are still exported.
                PurchaseOrder m_PurchaseOrder = m_PurchaseOrderLineLookup.HasValue ? this.PurchaseOrderLookup.FromReference(m_PurchaseOrderLineLookup.Value.ParentTransactionReference).Value : null;

                if (m_PurchaseOrder != null)
                {
                    _obj.PurchaseInvoiceOrderLines.PurchaseOrderReferenceNumber = m_PurchaseOrder.ReferenceNumber;
                    _obj.PurchaseInvoiceOrderLines.PurchaseOrderKey = m_PurchaseOrder.Key.Guid.ToString();
                    // Derived from the key string assigned just above and the parent task's id, so
                    // the key must be set first.
                    _obj.PurchaseInvoiceOrderLines.PurchaseOrderExternalId = Quaberia.Core.RunTime.Truth.GetExternalId(new Objects.PurchaseOrder(), _obj.PurchaseInvoiceOrderLines.PurchaseOrderKey, this.Parent.Id);
                }

                foreach (PurchaseInvoiceOrderLine m_GetPurchaseInvoiceOrderLine in record.ApplyToPurchaseOrderLines)
                    _obj.PurchaseInvoiceOrderLines.List.Add(this.GetPurchaseInvoiceOrderLine(m_GetPurchaseInvoiceOrderLine));
            }

            return _obj;
        }

        /// <summary>
        /// Starts from the fields the base GetLine copies. It then resolves item and job ids, which
        /// are empty when unresolved, and rounds quantity, unit price and amount to two places.
        /// </summary>
        private Objects.PurchaseInvoiceLine GetPurchaseInvoiceLine(PurchaseInvoicePurchasesLine item)
        {
            var _line = this.GetLine<Objects.PurchaseInvoiceLine>(item);

            _line.Quantity = Math.Round(item.Quantity, 2);
            _line.InventoryItemReference = this.m_InventoryItemLookup.FromReference(item.InventoryItemReference).Id ?? string.Empty;
            _line.UnitPrice = Math.Round(item.UnitPrice, 2);
            _line.Amount = Math.Round(item.Amount, 2);
            _line.JobReference = this.JobLookup.FromReference(item.JobReference).Id ?? string.Empty;

            return _line;
        }

        /// <summary>
        /// Same mapping as GetPurchaseInvoiceLine, applied to lines billed against a purchase
        /// order.
        /// </summary>
        private Objects.PurchaseInvoiceOrderLine GetPurchaseInvoiceOrderLine(PurchaseInvoiceOrderLine item)
        {
            var _line = this.GetLine<Objects.PurchaseInvoiceOrderLine>(item);

            _line.Quantity = Math.Round(item.Quantity, 2);
            _line.InventoryItemReference = this.m_InventoryItemLookup.FromReference(item.InventoryItemReference).Id ?? string.Empty;
            _line.UnitPrice = Math.Round(item.UnitPrice, 2);
            _line.Amount = Math.Round(item.Amount, 2);
            _line.JobReference = this.JobLookup.FromReference(item.JobReference).Id ?? string.Empty;

            return _line;
        }
    }
}
