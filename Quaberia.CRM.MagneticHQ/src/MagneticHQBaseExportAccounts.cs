using System.Collections.Generic;
using System.Linq;
using Quaberia.CRM.MagneticHQ.Objects;

namespace Quaberia.CRM.MagneticHQ
{
    /// <summary>
    /// Export base task for Magnetic HQ accounts.
    /// </summary>
    public abstract class MagneticHQBaseExportAccounts : MagneticHQBaseExport<Order>
    {
        /// <summary>
        /// Initialises a new instance of a <see cref="MagneticHQBaseExportAccounts"/>.
        /// </summary>
        /// <param name="type"> The type of data being exported.</param>
        public MagneticHQBaseExportAccounts(string type) : base(type) { }

        /// <summary>
        /// Used to determine the field to use when checking the status of the account.
        /// </summary>
        /// <returns>The string representing the status field.</returns>
        protected override string StatusField()
        {
            // Accounts filter on the field named status; the status value itself is supplied by
            // the concrete task.
            return "status";
        }

        /// <summary>
        /// Determines the Magnetic HQ endpoint to use.
        /// </summary>
        /// <returns>The string value representing the endpoint.</returns>
        protected override string Endpoint()
        {
            return "accounts";
        }

        /// <summary>
        /// Retrieves the records modified date.
        /// </summary>
        /// <param name="record">The current record.</param>
        /// <returns>A long value that represents the records modified date.</returns>
        protected override long GetRecordModifiedDate(Order record)
        {
            // Throws if the record has no Account or no modified date, which aborts the whole
            // export.
            return record.Account.ModifiedDate.Value;
        }

        /// <summary>
        /// Used to order the records.
        /// </summary>
        /// <param name="records">The records to sort.</param>
        /// <returns>An ordered list of records.</returns>
        protected override List<Order> OrderRecords(List<Order> records)
        {
            // Sorted by the same value the date filter reads, so the last kept record holds the
            // newest date. Null dates sort first.
            return records.OrderBy(r => r.Account.ModifiedDate).ToList();
        }
    }
}
