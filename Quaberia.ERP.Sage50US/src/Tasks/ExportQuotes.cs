/*
 * Defines the "Export Quotes" workflow task and the runtime that does its export. The task holds
 * the settings: a default name, an output file and the inherited export type, filters and modified
 * date. For each run it copies those settings into a fresh ExportQuotesRuntime and runs it. The
 * runtime lists the company's quotes and maps each one onto Objects.Quote, line by line. It
 * resolves references to ids through lookups and rounds money and quantities to two decimals.
 */
using Sage.Peachtree.API;
using System;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Core.Attributes;
using Quaberia.ERP.Sage50US.Extensions;

#nullable enable

namespace Quaberia.ERP.Sage50US.Tasks
{
    [Task("Export Quotes", "Workflow")]
    [HelpLink("sage-50-us/export-quotes.html")]
    public class ExportQuotes : BaseExportSalesDocument
    {
        public ExportQuotes() : base()
        {
            // This is only the default output name; a user setting stored in OutputFile.Value can
            // replace it.
            Name = "Export Quotes";
            OutputFile.Value = "sage_50_us_export_quotes.xml";
        }

        /// <summary>
        /// A new runtime is built on every run, so no connection or lookup state carries over
        /// between runs. Only the four listed settings are handed to it.
        /// </summary>
        protected override Core.Objects.QuaberiaObject RunInternal(IProgress progress, ILog log, Core.Objects.QuaberiaObject input)
        {
            return new ExportQuotesRuntime
            {
                OutputFile = this.OutputFile,
                ExportType = this.ExportType,
                Filters = this.Filters,
                DateTimeModified = DateTimeModified
            }.Run(this, progress, log, input);
        }
    }
    public class ExportQuotesRuntime : BaseExportSalesDocumentRuntime<Sage.Peachtree.API.Quote, Objects.Quote>
    {
        public override bool Connect()
        {
            var c = base.Connect();
            // The job lookup is needed only for quote lines. It is created only when the base
            // connection succeeded, because it reads from Connection.Company.
            if (c)
            {
                JobLookup = Connection.Company.JobLookup();
            }
            return c;
        }
        ~ExportQuotesRuntime()
        {
            JobLookup = null;
        }
        public override Sage.Peachtree.API.Collections.Generic.EntityList<Sage.Peachtree.API.Quote> GetList()
        {
            return Connection.Company.Factories.QuoteFactory.List();
        }
        public override Objects.Quote ProcessRecord(Sage.Peachtree.API.Quote record)
        {
            var qu = base.ProcessRecord(record);
            qu.ShipVia = record.ShipVia;
            qu.ShipToAddress = GetNameAndAddress(record.ShipToAddress);
            qu.CustomerNote = record.CustomerNote;
            qu.CustomerPurchaseOrderNumber = record.CustomerPurchaseOrderNumber;
            // Customer, account, employee and sales tax code lookups are not declared here and
            // come from the inherited runtime. An unresolved Id becomes an empty string.
            qu.CustomerReference = m_CustomerLookup.FromReference(record.CustomerReference).Id ?? string.Empty;
            qu.DiscountAmount = Math.Round(record.DiscountAmount, 2);
            qu.TermsDescription = record.TermsDescription;
            qu.DiscountDate = record.DiscountDate;
            qu.FreightAccountReference = m_AccountLookup.FromReference(record.FreightAccountReference).Id ?? string.Empty;
            qu.FreightAmount = Math.Round(record.FreightAmount, 2);
            qu.InternalNote = record.InternalNote;
            // The Sage property DropShip is stored under the exported name IsDropShip.
            qu.IsDropShip = record.DropShip;
            qu.PrintCustomerNoteAfterLineItems = record.PrintCustomerNoteAfterLineItems;
            qu.SalesRepresentativeReference = m_EmployeeLookup.FromReference(record.SalesRepresentativeReference).Id ?? string.Empty;
            qu.SalesTaxAmount = Math.Round(record.SalesTaxAmount, 2);
            qu.StatementNote = record.StatementNote;
            qu.SalesTaxCodeReference = m_SalesTaxCodeLookup.FromReference(record.SalesTaxCodeReference).Id ?? string.Empty;
            qu.GoodThroughDate = record.GoodThroughDate;
            foreach (Sage.Peachtree.API.QuoteLine line in record.QuoteLines)
            {
                // Lines are added in the order the QuoteLines collection enumerates them. Each one
                // goes through the private GetLine overload below.
                qu.QuoteLines.Add(GetLine(line));
            }
            return qu;
        }
        private Objects.QuoteLine GetLine(Sage.Peachtree.API.QuoteLine item)
        {
            // The explicit type argument sends this call to the inherited generic GetLine rather
            // than back into this overload. Without it, the call would recurse into this same
            // method.
            var line = GetLine<Objects.QuoteLine>(item);
            line.InventoryItemReference = m_InventoryItemLookup.FromReference(item.InventoryItemReference).Id ?? string.Empty;
            line.JobReference = JobLookup.FromReference(item.JobReference).Id ?? string.Empty;
            line.Quantity = Math.Round(item.Quantity, 2);
            // SalesTaxType is copied as is, while quantity and unit price are rounded to two
            // decimals, so 2.375 becomes 2.38.
            line.SalesTaxType = item.SalesTaxType;
            line.UnitPrice = Math.Round(item.UnitPrice, 2);
            return line;
        }
        private Lookups.JobLookup JobLookup = null;
    }
}
