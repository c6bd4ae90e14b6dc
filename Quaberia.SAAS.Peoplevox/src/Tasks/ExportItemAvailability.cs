/*
 * Exports the latest item availability report rows. The task supplies its report export base with
 * the template name "Item availability latest reconciliation", the date column "Date time", and
 * accessors that read each Item's barcode as the external id, its item code as the internal id and
 * its Date_time as the date. The Template attribute and Template() return the same name.
 */
using System;
using Quaberia.Core.Attributes;
using Quaberia.SAAS.Peoplevox.Attributes;
using Quaberia.SAAS.Peoplevox.Objects;

namespace Quaberia.SAAS.Peoplevox.Tasks
{
    /// <summary>
    /// Exports the latest item availability records.
    /// </summary>
    /// <wiki url="peoplevox/export-item-availability.html" />
    [Task("Export Item Availability", "Workflow")]
    [Template("Item availability latest reconciliation")]
    [Serializable]
    [HelpLink("peoplevox/export-item-availability.html")]
    public class ExportItemAvailability : PeoplevoxBaseExportReportRequest<Item, ItemAvailability>
    {
        public ExportItemAvailability()
            : base("item_availability")
        {
            this.Name = "Export Item Availability";
        }

        protected override string DateField()
        {
            // Names the report column used for dates. DateValue reads the same value from each
            // record.
            return "Date time";
        }

        protected override string GetExternalId(Item record)
        {
            return record.Barcode;
        }

        protected override string GetInternalId(Item record)
        {
            return record.Item_code;
        }

        protected override string Template()
        {
            return "Item availability latest reconciliation";
        }

        protected override string DateValue(Item record)
        {
            return record.Date_time;
        }
    }
}
