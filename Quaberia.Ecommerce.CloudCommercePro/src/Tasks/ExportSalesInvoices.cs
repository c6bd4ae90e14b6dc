/*
 * Configures the shared transaction export for sales invoices. The base is constructed with
 * "sales_invoices", the only transaction type requested is SalesInvoice, and each record is dated
 * by its SalesInvoice part.
 */
using System;
using System.Drawing.Design;
using Quaberia.Core.Attributes;
using Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService;
using Quaberia.Ecommerce.CloudCommercePro.Objects;

namespace Quaberia.Ecommerce.CloudCommercePro.Tasks
{
    [Serializable]
    [TaskAttribute("Export Sales Invoices", "Workflow")]
    [HelpLink("cloud-commerce-pro/export-sales-invoices.html")]
    public class ExportSalesInvoices : CloudCommerceProBaseFilterableExportTransactions
    {
        public ExportSalesInvoices()
            : base("sales_invoices")
        {
            this.Name = "Export Sales Invoices";
        }

        /// <summary>
        /// The date comes from the SalesInvoice member, which matches the single type requested
        /// below.
        /// </summary>
        protected override DateTime CloudCommerceProRecordDateTime(Transaction record)
        {
            return record.SalesInvoice.Date;
        }

        protected override string CloudCommerceProRecordFriendlyName()
        {
            return "sales_invoices";
        }

        /// <summary>
        /// This is a one-element array, so the request covers sales invoices alone.
        /// </summary>
        protected override TransactionType[] CloudCommerceProTransactionTypes()
        {
            return new TransactionType[] { TransactionType.SalesInvoice };
        }
    }
}
