/*
 * Exports adjustments changed since ExportDate. Each last_change element in the reply counts as a
 * record, and the value of the last one can become the next start date.
 */
using System;
using Quaberia.Core.Attributes;
using Quaberia.Core.Editors;
using Quaberia.Core.Objects;

namespace Quaberia.SAAS.ProSKU.Tasks
{
    [Serializable]
    [Task(Consts.Tasks.ExportAdjustments, "Workflow")]
    [HelpLink(Consts.HelpLinks.ExportAdjustments)]
    public class ExportAdjustments : ProSKUBaseFilterableExport
    {
        public ExportAdjustments() : base(Consts.Endpoints.Adjustments)
        {
            this.Name = Consts.Tasks.ExportAdjustments;
        }

        protected override string GetDateField()
        {
            // This gives //APIResponse/last_change, so the same nodes serve both for the count and
            // for the date update.
            return $"//APIResponse/{GetElementName()}";
        }
        
        protected override string GetElementName()
        {
            return "last_change";
        }

        protected override string GetFilterableEndpoint()
        {
            return Consts.Endpoints.Adjustments;
        }
    }
}
