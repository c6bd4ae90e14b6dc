/*
 * Exports processed receipts since ExportDate, counting the receipt elements in the reply.
 */
using System;
using Quaberia.Core.Attributes;
using Quaberia.Core.Editors;
using Quaberia.Core.Objects;

namespace Quaberia.SAAS.ProSKU.Tasks
{
    [Serializable]
    [Task(Consts.Tasks.ExportReceipts, "Workflow")]
    [HelpLink(Consts.HelpLinks.ExportReceipts)]
    public class ExportReceipts : ProSKUBaseFilterableExport
    {
        public ExportReceipts() : base(Consts.Endpoints.Receipts)
        {
            this.Name = Consts.Tasks.ExportReceipts;
        }

        protected override string GetDateField()
        {
            // Points at the line completion times, so the next ExportDate comes from the last line
            // of the last receipt matched, not from a receipt-level date.
            return $"//APIResponse/receipts/{GetElementName()}/lines/line/completed_at";
        }
        
        protected override string GetElementName()
        {
            return "receipt";
        }

        protected override string GetFilterableEndpoint()
        {
            // This gives receipts/get_processed, to which the filterable base appends the
            // from_date query.
            return Consts.Endpoints.Receipts + "/get_processed";
        }
    }
}
