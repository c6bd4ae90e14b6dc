/*
 * Configures the shared transaction export for sales credit notes. The base is constructed with
 * "sales_credit_notes", the only transaction type requested is SalesCredit, and each record is
 * dated by its SalesCreditNote part.
 */
using System;
using System.Drawing.Design;
using Quaberia.Core.Attributes;
using Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService;
using Quaberia.Ecommerce.CloudCommercePro.Objects;

namespace Quaberia.Ecommerce.CloudCommercePro.Tasks
{
    [Serializable]
    [TaskAttribute("Export Sales Credit Notes", "Workflow")]
    [HelpLink("cloud-commerce-pro/export-sales-credits.html")]
    public class ExportSalesCreditNotes : CloudCommerceProBaseFilterableExportTransactions
    {
        public ExportSalesCreditNotes()
            : base("sales_credit_notes")
        {
            this.Name = "Export Sales Credit Notes";
        }

        /// <summary>
        /// The date comes from the SalesCreditNote member, which matches the SalesCredit type
        /// requested below.
        /// </summary>
        protected override DateTime CloudCommerceProRecordDateTime(Transaction record)
        {
            return record.SalesCreditNote.Date;
        }

        protected override string CloudCommerceProRecordFriendlyName()
        {
            return "sales_credit_notes";
        }

        /// <summary>
        /// This is a one-element array, so the request covers sales credits alone.
        /// </summary>
        protected override TransactionType[] CloudCommerceProTransactionTypes()
        {
            return new TransactionType[] { TransactionType.SalesCredit };
        }
    }
}
