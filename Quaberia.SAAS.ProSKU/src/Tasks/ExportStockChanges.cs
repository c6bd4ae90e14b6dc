/*
 * Exports stock changes since ExportDate. Each last_change element in the reply counts as a
 * record, and the value of the last one can become the next start date.
 */
using System;
using Quaberia.Core.Attributes;
using Quaberia.Core.Editors;
using Quaberia.Core.Objects;

namespace Quaberia.SAAS.ProSKU.Tasks
{
    [Serializable]
    [Task(Consts.Tasks.ExportStockChanges, "Workflow")]
    [HelpLink(Consts.HelpLinks.ExportStockChanges)]
    public class ExportStockChanges : ProSKUBaseFilterableExport
    {
        public ExportStockChanges() : base(Consts.Endpoints.StockChanges)
        {
            this.Name = Consts.Tasks.ExportStockChanges;
        }

        protected override string GetDateField()
        {
            // This gives //APIResponse/last_change, the same elements that GetElementName counts.
            return $"//APIResponse/{GetElementName()}";
        }
        
        protected override string GetElementName()
        {
            return "last_change";
        }

        protected override string GetFilterableEndpoint()
        {
            return Consts.Endpoints.StockChanges;
        }
    }
}
