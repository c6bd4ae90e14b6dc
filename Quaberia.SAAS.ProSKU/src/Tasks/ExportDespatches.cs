/*
 * Exports despatch notes since ExportDate from the despatches endpoint, counting the Despatch_note
 * elements in the reply.
 */
using System;
using Quaberia.Core.Attributes;
using Quaberia.Core.Editors;
using Quaberia.Core.Objects;

namespace Quaberia.SAAS.ProSKU.Tasks
{
    [Serializable]
    [Task(Consts.Tasks.ExportDespatches, "Workflow")]
    [HelpLink(Consts.HelpLinks.ExportDespatches)]
    public class ExportDespatches : ProSKUBaseFilterableExport
    {
        public ExportDespatches() : base(Consts.Endpoints.Despatches)
        {
            this.Name = Consts.Tasks.ExportDespatches;
        }
        protected override string GetDateField()
        {
            // This gives //APIResponse/Despatch_notes/Despatch_note/confirmed_at, so the
            // confirmed_at of the last note matched is the one compared with ExportDate.
            return $"//APIResponse/Despatch_notes/{GetElementName()}/confirmed_at";
        }

        protected override string GetElementName()
        {
            return "Despatch_note";
        }

        protected override string GetFilterableEndpoint()
        {
            return Consts.Endpoints.Despatches;
        }
    }
}
