/*
 * Exports Sage 50 US purchase invoices to XML through the purchase document base class. After the
 * base Connect succeeds, the runtime adds customer, job and purchase order lookups. Every invoice
 * is mapped by filling the base fields, then the header fields, then one output line per purchases
 * line. References are turned into ids, and any that do not resolve are written as empty strings.
 */
using System;
using Quaberia.Core.Attributes;
using static Quaberia.Core.Consts;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.ERP.Sage50US.Extensions;
using Quaberia.ERP.Sage50US.Lookups;
using Quaberia.ERP.Sage50US.Objects;

namespace Quaberia.ERP.Sage50US.Tasks
{
    /// <summary>
    /// Registered as a workflow task with the default output file
    /// "sage_50_us_export_purchase_invoices.xml". DateTimeModified and the filters come from
    /// BaseExportPurchaseDocument.
    /// </summary>
    [Task("Export Purchase Invoices", TaskType.Workflow)]
    [HelpLink("sage-50-us/export-purchase-invoices.html")]
    public class ExportPurchaseInvoices : BaseExportPurchaseDocument
    {
        public ExportPurchaseInvoices()
        {
            Name = "Export Purchase Invoices";
            OutputFile.Value = "sage_50_us_export_purchase_invoices.xml";
        }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            return new ExportPurchaseInvoicesRuntime
            {
                OutputFile = OutputFile,
                ExportType = ExportType,
                Filters = Filters,
                DateTimeModified = DateTimeModified
            }.Run(this, progress, log, input);
        }
    }

    /// <summary>
    /// The lookups are assigned in Connect and used without null checks, so processing depends on
    /// Connect having returned true first.
    /// </summary>
    public class ExportPurchaseInvoicesRuntime : BaseExportPurchaseDocumentRuntime<Sage.Peachtree.API.PurchaseInvoice, PurchaseInvoice>
    {
        private CustomerLookup CustomerLookup = null;
        private JobLookup JobLookup = null;
        private PurchaseOrderLineLookup PurchaseOrderLineLookup = null;
        private PurchaseOrderLookup PurchaseOrderLookup = null;

        ~ExportPurchaseInvoicesRuntime()
        {
            CustomerLookup = null;
            JobLookup = null;
            PurchaseOrderLineLookup = null;
            PurchaseOrderLookup = null;
        }

        /// <summary>
        /// The extra lookups are built only if the base connection succeeded, and the base result
        /// is returned unchanged.
        /// </summary>
        public override bool Connect()
        {
            var rtnVal = base.Connect();

            if(rtnVal)
            {
                CustomerLookup = Connection.Company.CustomerLookup();
                JobLookup = Connection.Company.JobLookup();
                PurchaseOrderLineLookup = Connection.Company.PurchaseOrderLineLookup();
                PurchaseOrderLookup = Connection.Company.PurchaseOrderLookup();
            }

            return rtnVal;
        }

        public override Sage.Peachtree.API.Collections.Generic.EntityList<Sage.Peachtree.API.PurchaseInvoice> GetList()
        {
            return Connection.Company.Factories.PurchaseInvoiceFactory.List();
        }

        /// <summary>
        /// Vendor, account and inventory item lookups come from the base runtime, while customer
        /// and job lookups come from Connect here. The discount amount is rounded to 2 places.
        /// </summary>
        public override PurchaseInvoice ProcessRecord(Sage.Peachtree.API.PurchaseInvoice record)
        {
            var rtnVal = base.ProcessRecord(record);

            rtnVal.VendorReference = m_VendorLookup.FromReference(record.VendorReference).Id ?? string.Empty;
            rtnVal.CustomerReference = CustomerLookup.FromReference(record.CustomerReference).Id ?? string.Empty;
            rtnVal.ShipToAddress = GetNameAndAddress(record.ShipToAddress);
            rtnVal.DateDue = record.DateDue;
            rtnVal.DropShip = record.DropShip;
            // WaitingForBill is a number here, and any non-zero value maps to true.
            rtnVal.WaitingForBill = record.WaitingForBill != 0; // ignoring WaitingForOrder
            rtnVal.CustomerSalesOrderNumber = record.CustomerSalesOrderNumber;
            rtnVal.DiscountAmount = System.Math.Round(record.DiscountAmount, 2);
            rtnVal.TermsDescription = record.TermsDescription;
            rtnVal.ShipVia = record.ShipVia;
            rtnVal.AccountReference = m_AccountLookup.FromReference(record.AccountReference).Id ?? string.Empty;
            rtnVal.InternalNote = record.InternalNote;
            rtnVal.PrintVendorNoteAfterLineItems = record.PrintVendorNoteAfterLineItems;

            // Only ApplyToPurchasesLines is exported as invoice lines.
            foreach (var line in record.ApplyToPurchasesLines)
            {
                rtnVal.PurchaseInvoiceLines.Add(GetPurchaseInvoiceLine(line));
            }

            return rtnVal;
        }

        /// <summary>
        /// GetLine fills the shared line fields first. The quantity, item, price, amount and job
        /// values set afterwards overwrite any of those it may have set.
        /// </summary>
        private PurchaseInvoiceLine GetPurchaseInvoiceLine(Sage.Peachtree.API.PurchaseInvoicePurchasesLine item)
        {
            var rtnVal = GetLine<PurchaseInvoiceLine>(item);

            rtnVal.Quantity = System.Math.Round(item.Quantity, 2);
            rtnVal.InventoryItemReference = m_InventoryItemLookup.FromReference(item.InventoryItemReference).Id ?? string.Empty;
            rtnVal.UnitPrice = System.Math.Round(item.UnitPrice, 2);
            rtnVal.Amount = System.Math.Round(item.Amount, 2);
            rtnVal.JobReference = JobLookup.FromReference(item.JobReference).Id ?? string.Empty;

            return rtnVal;
        }

        /// <summary>
        /// Builds an order line the same way as GetPurchaseInvoiceLine, starting from GetLine and
        /// then setting rounded quantities and amounts and the resolved item and job ids.
        /// </summary>
        private PurchaseInvoiceOrderLine GetPurchaseInvoiceOrderLine(Sage.Peachtree.API.PurchaseInvoiceOrderLine item)
        {
            var rtnVal = GetLine<PurchaseInvoiceOrderLine>(item);

            rtnVal.Quantity = System.Math.Round(item.Quantity, 2);
            rtnVal.InventoryItemReference = m_InventoryItemLookup.FromReference(item.InventoryItemReference).Id ?? string.Empty;
            rtnVal.UnitPrice = System.Math.Round(item.UnitPrice, 2);
            rtnVal.Amount = System.Math.Round(item.Amount, 2);
            rtnVal.JobReference = JobLookup.FromReference(item.JobReference).Id ?? string.Empty;

            return rtnVal;
        }
    }
}
