/*
 * Configures the shared transaction export for sales receipts. The base is constructed with
 * "sales_receipts", the only transaction type requested is SalesReceipt, and each record is dated
 * by its SalesReceipt part.
 */
using System;
using System.Drawing.Design;
using Quaberia.Core.Attributes;
using Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService;
using Quaberia.Ecommerce.CloudCommercePro.Objects;

namespace Quaberia.Ecommerce.CloudCommercePro.Tasks
{
    [Serializable]
    [TaskAttribute("Export Sales Receipts", "Workflow")]
    [HelpLink("cloud-commerce-pro/export-sales-receipts.html")]
    public class ExportSalesReceipts : CloudCommerceProBaseFilterableExportTransactions
    {
        public ExportSalesReceipts()
            : base("sales_receipts")
        {
            this.Name = "Export Sales Receipts";
        }

        /// <summary>
        /// The date comes from the SalesReceipt member, which matches the single type requested
        /// below.
        /// </summary>
        protected override DateTime CloudCommerceProRecordDateTime(Transaction record)
        {
            return record.SalesReceipt.Date;
        }

        protected override string CloudCommerceProRecordFriendlyName()
        {
            return "sales_receipts";
        }

        /// <summary>
        /// This is a one-element array, so the request covers sales receipts alone.
        /// </summary>
        protected override TransactionType[] CloudCommerceProTransactionTypes()
        {
            return new TransactionType[] { TransactionType.SalesReceipt };
        }
    }
}
