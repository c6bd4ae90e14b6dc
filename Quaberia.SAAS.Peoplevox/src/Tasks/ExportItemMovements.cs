/*
 * Exports item movement history rows from the "Item movement history" report. It tells the report
 * export base that dates come from the "Date timestamp" column, read from each ItemMovement's
 * Date_timestamp. Each row's item barcode is its external id, and its item code is its internal
 * id. The Template attribute and Template() give the same name.
 */
using System;
using Quaberia.Core.Attributes;
using Quaberia.SAAS.Peoplevox.Attributes;
using Quaberia.SAAS.Peoplevox.Objects;

namespace Quaberia.SAAS.Peoplevox.Tasks
{
    /// <summary>
    /// Exports movement history for each item.
    /// </summary>
    /// <wiki url="peoplevox/export-item-movements.html" />
    [Task("Export Item Movements", "Workflow")]
    [Template("Item movement history")]
    [Serializable]
    [HelpLink("peoplevox/export-item-movements.html")]
    public class ExportItemMovements : PeoplevoxBaseExportReportRequest<ItemMovement, ItemMovementHistory>
    {
        public ExportItemMovements()
            : base("item_movements")
        {
            this.Name = "Export Item Movements";
        }

        protected override string DateField()
        {
            return "Date timestamp";
        }

        protected override string GetExternalId(ItemMovement record)
        {
            // The barcode comes from the movement row itself, as Item_barcode.
            return record.Item_barcode;
        }

        protected override string GetInternalId(ItemMovement record)
        {
            return record.Item_code;
        }

        protected override string Template()
        {
            return "Item movement history";
        }

        protected override string DateValue(ItemMovement record)
        {
            return record.Date_timestamp;
        }
    }
}
