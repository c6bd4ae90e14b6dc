/*
 * Converts each Sage 50 US purchase order into the exported PurchaseOrder object. Connect builds
 * customer and job lookups from the open company, so ProcessRecord needs Connect to have returned
 * true first. ProcessRecord starts from the base mapping, adds header fields, then converts every
 * line. Along the way it turns references into ids and rounds amounts to two decimals.
 */
using Sage.Peachtree.API;
using System;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.ERP.Sage50US.Extensions;
using Quaberia.ERP.Sage50US.Objects;

#nullable enable

namespace Quaberia.ERP.Sage50US.Tasks
{
    public class ExportPurchaseOrdersRuntime : BaseExportPurchaseDocumentRuntime<Sage.Peachtree.API.PurchaseOrder, Objects.PurchaseOrder>
    {
        public override bool Connect()
        {
            var c = base.Connect();
            // The lookups read from Connection.Company, so they are built only after the base
            // connection succeeds. On failure they stay null and the false result is passed back
            // unchanged.
            if (c)
            {
                CustomerLookup = Connection.Company.CustomerLookup();
                JobLookup = Connection.Company.JobLookup();
            }
            return c;
        }
        ~ExportPurchaseOrdersRuntime()
        {
            CustomerLookup = null;
            JobLookup = null;
        }
        public override Sage.Peachtree.API.Collections.Generic.EntityList<Sage.Peachtree.API.PurchaseOrder> GetList()
        {
            return Connection.Company.Factories.PurchaseOrderFactory.List();
        }
        public override Objects.PurchaseOrder ProcessRecord(Sage.Peachtree.API.PurchaseOrder record)
        {
            var po = base.ProcessRecord(record);
            // When the resolved Id is null, the field gets an empty string instead, so the
            // exported reference is never null.
            po.VendorReference = m_VendorLookup.FromReference(record.VendorReference).Id ?? string.Empty;
            po.CustomerReference = CustomerLookup.FromReference(record.CustomerReference).Id ?? string.Empty;
            po.MainAddress = GetNameAndAddress(record.MainAddress);
            po.ShipToAddress = GetNameAndAddress(record.ShipToAddress);
            po.GoodThroughDate = record.GoodThroughDate;
            po.IsClosed = record.IsClosed;
            po.IsDropShip = record.IsDropShip;
            // Math.Round to two digits uses the default to-even rule at midpoints, so 1.125
            // becomes 1.12 and 1.375 becomes 1.38.
            po.DiscountAmount = Math.Round(record.DiscountAmount, 2);
            po.TermsDescription = record.TermsDescription;
            po.ShipVia = record.ShipVia;
            po.AccountReference = m_AccountLookup.FromReference(record.AccountReference).Id ?? string.Empty;
            po.InternalNote = record.InternalNote;
            po.VendorNote = record.VendorNote;
            po.PrintVendorNoteAfterLineItems = record.PrintVendorNoteAfterLineItems;
            foreach (Sage.Peachtree.API.PurchaseOrderLine item in record.PurchaseOrderLines)
            {
                po.PurchaseOrderLines.Add(GetPurchaseOrderLine(item));
            }
            return po;
        }
        private Objects.PurchaseOrderLine GetPurchaseOrderLine(Sage.Peachtree.API.PurchaseOrderLine item)
        {
            // The inherited generic GetLine creates the line object. This method then adds the
            // item and job ids and the rounded quantity, received quantity and unit price.
            var line = GetLine<Objects.PurchaseOrderLine>(item);
            line.InventoryItemReference = m_InventoryItemLookup.FromReference(item.InventoryItemReference).Id ?? string.Empty;
            line.JobReference = JobLookup.FromReference(item.JobReference).Id ?? string.Empty;
            line.Quantity = Math.Round(item.Quantity, 2);
            line.QuantityReceived = Math.Round(item.QuantityReceived, 2);
            line.UnitPrice = Math.Round(item.UnitPrice, 2);
            return line;
        }

        private Lookups.CustomerLookup CustomerLookup = null;
        private Lookups.JobLookup JobLookup = null;
    }
}
