/*
 * Configures the shared transaction export for sales payments. The base is constructed with
 * "sales_payments", the only transaction type requested is SalesPayment, and each record is dated
 * by its SalesPayment part.
 */
using System;
using System.Drawing.Design;
using Quaberia.Core.Attributes;
using Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService;
using Quaberia.Ecommerce.CloudCommercePro.Objects;

namespace Quaberia.Ecommerce.CloudCommercePro.Tasks
{
    [Serializable]
    [TaskAttribute("Export Sales Payments", "Workflow")]
    [HelpLink("cloud-commerce-pro/export-sales-payments.html")]
    public class ExportSalesPayments : CloudCommerceProBaseFilterableExportTransactions
    {
        public ExportSalesPayments()
            : base("sales_payments")
        {
            this.Name = "Export Sales Payments";
        }

        /// <summary>
        /// The date comes from the SalesPayment member, which matches the single type requested
        /// below.
        /// </summary>
        protected override DateTime CloudCommerceProRecordDateTime(Transaction record)
        {
            return record.SalesPayment.Date;
        }

        protected override string CloudCommerceProRecordFriendlyName()
        {
            return "sales_payments";
        }

        /// <summary>
        /// This is a one-element array, so the request covers sales payments alone.
        /// </summary>
        protected override TransactionType[] CloudCommerceProTransactionTypes()
        {
            return new TransactionType[] { TransactionType.SalesPayment };
        }
    }
}
