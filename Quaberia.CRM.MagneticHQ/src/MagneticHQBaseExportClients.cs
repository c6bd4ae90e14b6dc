using System.Collections.Generic;
using System.Linq;
using Quaberia.CRM.MagneticHQ.Objects;

namespace Quaberia.CRM.MagneticHQ
{
    /// <summary>
    /// Export base task for Magnetic HQ clients.
    /// </summary>
    public abstract class MagneticHQBaseExportClients : MagneticHQBaseExport<ContactCompany>
    {
        /// <summary>
        /// Initialises a new instance of a <see cref="MagneticHQBaseExportClients"/>.
        /// </summary>
        /// <param name="type"> The type of data being exported.</param>
        public MagneticHQBaseExportClients(string type) : base(type) { }

        /// <summary>
        /// Used to determine the value to use when checking the status of the client.
        /// </summary>
        /// <returns>The string representing the status value.</returns>
        protected override string StatusValue()
        {
            // Sent as a literal string in the filter, so a client exports only when its status
            // field equals true.
            return "true";
        }

        /// <summary>
        /// Determines the Magnetic HQ endpoint to use.
        /// </summary>
        /// <returns>The string value representing the endpoint.</returns>
        protected override string Endpoint()
        {
            return "clients";
        }

        /// <summary>
        /// Determines the Magnetic HQ resource to use.
        /// </summary>
        /// <returns>The string value representing the resource.</returns>
        protected override string Resource()
        {
            return "contactCompanies";
        }

        /// <summary>
        /// Retrieves the records modified date.
        /// </summary>
        /// <param name="record">The current record.</param>
        /// <returns>A long value that represents the records modified date.</returns>
        protected override long GetRecordModifiedDate(ContactCompany record)
        {
            // Throws if the modified date is null, which aborts the whole export.
            return record.ModifiedDate.Value;
        }

        /// <summary>
        /// Used to order the records.
        /// </summary>
        /// <param name="records">The records to sort.</param>
        /// <returns>An ordered list of records.</returns>
        protected override List<ContactCompany> OrderRecords(List<ContactCompany> records)
        {
            // Null modified dates sort first, but reading the date later throws for them anyway.
            return records.OrderBy(r => r.ModifiedDate).ToList();
        }
    }
}
