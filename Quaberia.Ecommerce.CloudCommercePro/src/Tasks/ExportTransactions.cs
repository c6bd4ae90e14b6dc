/*
 * Exports Cloud Commerce Pro transactions of several user-chosen types through the shared
 * transaction export base, whereas the other transaction export tasks each fix a single type. The
 * TransactionTypes list decides which types are requested. It also decides which dated parts of
 * each record are read when the record's date is chosen. Records are identified by their
 * InternalId.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using Quaberia.Core.Attributes;
using Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService;
using Quaberia.Ecommerce.CloudCommercePro.Objects;
using Quaberia.Ecommerce.CloudCommercePro.TypeConverters;

namespace Quaberia.Ecommerce.CloudCommercePro.Tasks
{
    [Serializable]
    [TaskAttribute("Export Transactions", "Workflow")]
    [HelpLink("cloud-commerce-pro/export-transactions.html")]
    public class ExportTransactions : CloudCommerceProBaseFilterableExportTransactions
    {
        /// <summary>
        /// Starts empty. At least one entry is required, or the type lookup below throws.
        /// </summary>
        [Category("Cloud Commerce Pro Settings")]
        [DisplayName("Transaction Types")]
        [Description("Select the transaction types you'd like to include in your output.")]
        [TypeConverter(typeof(ListConverter<TransactionType>))]
        public List<TransactionType> TransactionTypes { get; set; }

        public ExportTransactions()
            : base("transactions")
        {
            this.Name = "Export Transactions";
            this.TransactionTypes = new List<TransactionType>();
        }

        /// <summary>
        /// Collects the date of each selected part in a fixed order and returns the latest one. For
        /// example, with SalesInvoice and SalesPayment selected, a record whose payment is later
        /// than its invoice is dated by the payment.
        /// </summary>
        protected override DateTime CloudCommerceProRecordDateTime(Transaction record)
        {
            var recordDates = new List<DateTime>();

            if(this.TransactionTypes.Contains(TransactionType.SalesAllocation))
            {
                recordDates.Add(record.SalesAllocation.Date);
            }

            if (this.TransactionTypes.Contains(TransactionType.SalesCredit))
            {
                recordDates.Add(record.SalesCreditNote.Date);
            }

            if (this.TransactionTypes.Contains(TransactionType.SalesInvoice))
            {
                recordDates.Add(record.SalesInvoice.Date);
            }

            if (this.TransactionTypes.Contains(TransactionType.SalesPayment))
            {
                recordDates.Add(record.SalesPayment.Date);
            }

            if (this.TransactionTypes.Contains(TransactionType.SalesReceipt))
            {
                recordDates.Add(record.SalesReceipt.Date);
            }

            // Max throws InvalidOperationException on an empty list, which is what happens when no
            // types are selected.
            return recordDates.Max();
        }

        protected override string CloudCommerceProRecordFriendlyName()
        {
            return "transactions";
        }

        /// <summary>
        /// The selected types are passed through as an array in the order the user listed them.
        /// </summary>
        protected override TransactionType[] CloudCommerceProTransactionTypes()
        {
            if(this.TransactionTypes.Count == 0)
            {
                throw new Exception("Please specify at least one transaction type in the task settings.");
            }

            return this.TransactionTypes.ToArray();
        }

        /// <summary>
        /// Uses the record's own InternalId string rather than a numeric ID.
        /// </summary>
        protected override string InternalId(Transaction record)
        {
            return record.InternalId;
        }
    }
}
