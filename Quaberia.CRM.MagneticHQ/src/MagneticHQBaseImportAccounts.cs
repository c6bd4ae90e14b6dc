using System.Linq;
using Quaberia.CRM.MagneticHQ.Objects;

namespace Quaberia.CRM.MagneticHQ
{
    /// <summary>
    /// Import base task for Magnetic HQ accounts.
    /// </summary>
    public abstract class MagneticHQBaseImportAccounts : MagneticHQBaseImport<Order>
    {
        /// <summary>
        /// Initialises a new instance of a <see cref="MagneticHQBaseImportAccounts"/>.
        /// </summary>
        /// <param name="type"> The type of data being exported.</param>
        public MagneticHQBaseImportAccounts(string type) : base(type) { }

        /// <summary>
        /// Determines the Magnetic HQ endpoint to use.
        /// </summary>
        /// <returns>The string value representing the endpoint.</returns>
        protected override string Endpoint()
        {
            // Import uses the API endpoint names, which differ from the ones export uses.
            return "accountsAPI";
        }

        /// <summary>
        /// Retrieves the record Id.
        /// </summary>
        /// <param name="record">The current object to retrieve the record Id on.</param>
        /// <returns>A nullable long value.</returns>
        protected override long? GetId(Order record)
        {
            // Throws if the record has no Account; the run loop then counts the record as failed.
            return record.Account.Id;
        }

        /// <summary>
        /// Updates a record.
        /// </summary>
        /// <param name="current">The record being processed.</param>
        /// <param name="full">The retrieved object from Magnetic HQ containing all data.</param>
        /// <returns>An updated object.</returns>
        protected override Order Update(Order current, Order full)
        {
            // Only Status, RefCode and Description change; every other field keeps the server's
            // value.
            if (full != null)
            {
                if (current.Account.Status != full.Account.Status)
                {
                    full.Account.Status = current.Account.Status;
                }

                if (current.Account.RefCode != full.Account.RefCode)
                {
                    full.Account.RefCode = current.Account.RefCode;
                }

                if (current.Account.Description != full.Account.Description)
                {
                    full.Account.Description = current.Account.Description;
                }
            }

            return full;
        }
    }
}
