/*
 * Exports item types through the non-report export base, using the "Item types" template. Each
 * ItemType's Barcode is its external id and its ItemCode is its internal id. Unlike the report
 * tasks, it defines no date column.
 */
using System;
using Quaberia.Core.Attributes;
using Quaberia.SAAS.Peoplevox.Objects;

namespace Quaberia.SAAS.Peoplevox.Tasks
{
    /// <summary>
    /// Exports item types from Peoplevox.
    /// </summary>
    /// <wiki url="peoplevox/export-item-types.html" />
    [Task("Export Item Types", "Workflow")]
    [Serializable]
    [HelpLink("peoplevox/export-item-types.html")]
    public class ExportItemTypes : PeoplevoxBaseExportRequest<ItemType, ItemTypes>
    {
        public ExportItemTypes()
            : base("item_types")
        {
            this.Name = "Export Item Types";
        }

        protected override string GetExternalId(ItemType record)
        {
            return record.Barcode;
        }

        protected override string GetInternalId(ItemType record)
        {
            return record.ItemCode;
        }

        protected override string Template()
        {
            return "Item types";
        }
    }
}
