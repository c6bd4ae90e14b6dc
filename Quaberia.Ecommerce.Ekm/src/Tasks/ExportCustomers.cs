/*
 * Exports EKM customers through the export base. The date filter is chosen from the export type:
 * modified or new. Each customer's addresses get their external IDs from the truth store before
 * serialization.
 */
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.Ekm.Objects;
using System.Globalization;

namespace Quaberia.Ecommerce.Ekm.Tasks
{
    [Task("Export Customers", "Workflow")]
    [HelpLink("ekm/export-customers.html")]
    public class ExportCustomers : EkmExportBase<Customer, NewModifiedAllExportSettings>
    {
        public ExportCustomers() : base("customers")
        {
            Name = "Export Customers";
        }

        protected override string GetResource()
        {
            return "customers";
        }

        protected override string GetSearchQuery(QuaberiaObject input)
        {
            if (ExportSettings.ExportType == NewModifiedAllExportSettings.NewModifiedAllEnum.Modified)
            {
                // The saved date is converted to UTC and formatted with a trailing Z in the
                // invariant culture, so the filter does not depend on machine locale.
                return "modified_date gt " + ExportSettings.DateTimeModified.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture);
            }
            else if (ExportSettings.ExportType == NewModifiedAllExportSettings.NewModifiedAllEnum.New)
            {
                return "created_date gt " + ExportSettings.DateTimeCreated.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture);
            }

            // Any other export type adds no filter, so every customer is paged unless Query
            // narrows it.
            return null;
        }

        protected override void ProcessRecord(Customer record)
        {
            if (record.Addresses != null)
            {
                foreach (var address in record.Addresses)
                {
                    if (address.Id.HasValue)
                    {
                        // Addresses are nested in the customer, so the base's record-level lookup
                        // does not reach them. Each one is matched here by its own EKM ID under
                        // the parent's ID.
                        address.ExternalId = RunTime.Truth.GetExternalId(address, address.Id.ToString(), Parent.Id);
                    }
                }
            }
        }
    }
}
