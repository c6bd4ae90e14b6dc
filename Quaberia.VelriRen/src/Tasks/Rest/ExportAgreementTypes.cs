/*
 * Exports agreement types through the shared REST export base and then handles three of their
 * references: the SLA, the work role and the work type. Each reference is passed with its name and
 * a selector that reads it from the record.
 */
using System.Collections.Generic;

using Quaberia.VelriRen.RestApiClient;
using Quaberia.VelriRen.Objects.Rest.References;
using Quaberia.VelriRen.Objects.Rest;
using Quaberia.VelriRen.Tasks;
using Quaberia.Core;
using Quaberia.Core.Attributes;

namespace Quaberia.VelriRen.Tasks.Rest
{
    [Task("Export Agreement Types", "Workflow")]
    [HelpLink("velriren/export-agreement-types.html")]
    public class ExportAgreementTypes : BaseVelriRenRestExport<AgreementType>
    {
        #region Constructors

        public ExportAgreementTypes()
        {
            Name = "Export Agreement Types";
        }

        #endregion

        #region Overrides

        protected override void ProcessRelatedRecords(IEnumerable<AgreementType> records)
        {
            // Each call names the reference type and the record type it stands for, so the SLA
            // reference pairs with Sla.
            ProcessRelatedRecords<SlaReference, Sla>(records, "sla", r => r.sla);
            ProcessRelatedRecords<WorkRoleReference, WorkRole>(records, "workRole", r => r.workRole);
            ProcessRelatedRecords<WorkTypeReference, WorkType>(records, "workType", r => r.workType);
        }

        #endregion
    }
}
