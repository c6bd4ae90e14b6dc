/*
 * Configures the shared transaction export for sales allocations. The base is constructed with
 * "sales_allocations", the only transaction type requested is SalesAllocation, and each record is
 * dated by its SalesAllocation part.
 */
using System;
using System.Drawing.Design;
using Quaberia.Core.Attributes;
using Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService;
using Quaberia.Ecommerce.CloudCommercePro.Objects;

namespace Quaberia.Ecommerce.CloudCommercePro.Tasks
{
    [Serializable]
    [TaskAttribute("Export Sales Allocations", "Workflow")]
    [HelpLink("cloud-commerce-pro/export-sales-allocations.html")]
    public class ExportSalesAllocations : CloudCommerceProBaseFilterableExportTransactions
    {
        public ExportSalesAllocations()
            : base("sales_allocations")
        {
            this.Name = "Export Sales Allocations";
        }

        /// <summary>
        /// The date comes from the SalesAllocation member, which matches the single type requested
        /// below.
        /// </summary>
        protected override DateTime CloudCommerceProRecordDateTime(Transaction record)
        {
            return record.SalesAllocation.Date;
        }

        protected override string CloudCommerceProRecordFriendlyName()
        {
            return "sales_allocations";
        }

        /// <summary>
        /// This is a one-element array, so the request covers sales allocations alone.
        /// </summary>
        protected override TransactionType[] CloudCommerceProTransactionTypes()
        {
            return new TransactionType[] { TransactionType.SalesAllocation };
        }
    }
}
