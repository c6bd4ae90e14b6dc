/*
 * Exports Sage 50 US receipts into Objects.Receipt records. The task stores settings and, for each
 * run, hands them to a new runtime. The runtime's Connect adds customer, job and sales invoice
 * lookups to those it inherits. ProcessRecord needs those lookups, so it depends on Connect having
 * returned true. Each receipt is mapped through the base document mapping and then given
 * receipt-specific header fields. It also gets two separate line lists: lines applied to invoices
 * and lines applied to direct sales. All references are resolved to ids, with an empty string when
 * unresolved, and amounts are rounded to two decimals.
 */
using Sage.Peachtree.API;
using System;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using System.ComponentModel;
using Quaberia.ERP.Sage50US.Objects;
using Quaberia.Core.Attributes;
using Quaberia.ERP.Sage50US.Lookups;
using Quaberia.ERP.Sage50US.Extensions;
using System.Xml.Serialization;

#nullable enable

namespace Quaberia.ERP.Sage50US.Tasks
{
    [HelpLink("sage-50-us/export-receipts.html")]
    public class ExportReceipts : BaseExportDocument
    {
        public ExportReceipts()
            : base()
        {
            Name = "Export Receipts";
            OutputFile.Value = "sage_50_us_export_receipts.xml";
        }

        protected override Core.Objects.QuaberiaObject RunInternal(IProgress progress, ILog log, Core.Objects.QuaberiaObject input)
        {
            // DateTimeModified and the other settings are copied onto the runtime, so changes made
            // to the task after this point do not affect the run that is already underway.
            return new ExportReceiptsRuntime
            {
                OutputFile = this.OutputFile,
                ExportType = this.ExportType,
                Filters = this.Filters,
                DateTimeModified = DateTimeModified
            }.Run(this, progress, log, input);
        }
    }
    /// <summary>
    /// The runtime is internal, so code outside this assembly reaches it only through the
    /// ExportReceipts task.
    /// </summary>
    internal class ExportReceiptsRuntime : BaseExportDocumentRuntime<Sage.Peachtree.API.Receipt, Objects.Receipt>
    {
        public override bool Connect()
        {
            var c = base.Connect();
            // All three lookups read Connection.Company, so they are created only when the base
            // connection succeeds. If it fails they stay null and false is returned.
            if (c)
            {
                m_CustomerLookup = Connection.Company.CustomerLookup();
                m_JobLookup = Connection.Company.JobLookup();
                m_SalesInvoiceLookup = Connection.Company.SalesInvoiceLookup();
            }
            return c;
        }
        ~ExportReceiptsRuntime()
        {
            m_CustomerLookup = null;
            m_JobLookup = null;
            m_SalesInvoiceLookup = null;
        }
        public override Sage.Peachtree.API.Collections.Generic.EntityList<Sage.Peachtree.API.Receipt> GetList()
        {
            return Connection.Company.Factories.ReceiptFactory.List();
        }
        public override Objects.Receipt ProcessRecord(Sage.Peachtree.API.Receipt record)
        {
            // The base mapping comes first; the fields set below add to the object it returns or
            // overwrite its values.
            var receipt = base.ProcessRecord(record);
            receipt.ReceiptNumber = record.ReceiptNumber;
            receipt.CustomerReference = m_CustomerLookup.FromReference(record.CustomerReference).Id ?? string.Empty;
            receipt.DiscountAccountReference = m_AccountLookup.FromReference(record.DiscountAccountReference).Id ?? string.Empty;
            receipt.SalesRepresentativeReference = m_EmployeeLookup.FromReference(record.SalesRepresentativeReference).Id ?? string.Empty;
            receipt.SalesTaxAmount = Math.Round(record.SalesTaxAmount, 2);
            receipt.SalesTaxCodeReference = m_SalesTaxCodeLookup.FromReference(record.SalesTaxCodeReference).Id ?? string.Empty;
            receipt.DepositTicketID = record.DepositTicketID;
            receipt.MainAddress = GetNameAndAddress(record.MainAddress);
            receipt.PaymentMethod = record.PaymentMethod;
            // Invoice lines and sales lines go into separate collections. Each list keeps the
            // enumeration order of its Sage source collection.
            foreach (Sage.Peachtree.API.ReceiptInvoiceLine line in record.ApplyToInvoiceLines)
            {
                receipt.ReceiptInvoiceLines.Add(GetReceiptInvoiceLine(line));
            }
            foreach (Sage.Peachtree.API.ReceiptSalesLine line in record.ApplyToSalesLines)
            {
                receipt.ReceiptSalesLines.Add(GetReceiptSalesLine(line));
            }
            return receipt;
        }
        private Objects.ReceiptInvoiceLine GetReceiptInvoiceLine(Sage.Peachtree.API.ReceiptInvoiceLine line)
        {
            // Each invoice line is built directly instead of through a shared line helper. Its
            // account and discount account are both resolved through the same account lookup.
            return new Objects.ReceiptInvoiceLine
            {
                AccountReference = m_AccountLookup.FromReference(line.AccountReference).Id ?? string.Empty,
                Amount = Math.Round(line.Amount, 2),
                AmountPaid = Math.Round(line.AmountPaid, 2),
                Description = line.Description,
                DiscountAccountReference = m_AccountLookup.FromReference(line.DiscountAccountReference).Id ?? string.Empty,
                DiscountAmount = Math.Round(line.DiscountAmount, 2),
                InvoiceReference = m_SalesInvoiceLookup.FromReference(line.InvoiceReference).Id ?? string.Empty,
                JobReference = m_JobLookup.FromReference(line.JobReference).Id ?? string.Empty
            };
        }
        private Objects.ReceiptSalesLine GetReceiptSalesLine(Sage.Peachtree.API.ReceiptSalesLine line)
        {
            // Sales lines carry item, quantity, unit price and tax type instead of invoice data.
            // Amount, quantity and unit price are each rounded on their own, so an amount is not
            // recomputed from quantity times price.
            return new Objects.ReceiptSalesLine
            {
                AccountReference = m_AccountLookup.FromReference(line.AccountReference).Id ?? string.Empty,
                Amount = Math.Round(line.Amount, 2),
                Description = line.Description,
                InventoryItemReference = m_InventoryItemLookup.FromReference(line.InventoryItemReference).Id ?? string.Empty,
                JobReference = m_JobLookup.FromReference(line.JobReference).Id ?? string.Empty,
                Quantity = Math.Round(line.Quantity, 2),
                SalesTaxType = line.SalesTaxType,
                UnitPrice = Math.Round(line.UnitPrice, 2)
            };
        }
        private Lookups.CustomerLookup m_CustomerLookup = null;
        private Lookups.JobLookup m_JobLookup = null;
        private Lookups.SalesInvoiceLookup m_SalesInvoiceLookup = null;
    }
}
