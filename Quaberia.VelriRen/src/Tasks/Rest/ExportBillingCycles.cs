/*
 * Exports billing cycles through the shared REST export base and overrides nothing except the
 * task's name.
 */
using Quaberia.VelriRen.RestApiClient;
using Quaberia.VelriRen.Objects.Rest;
using Quaberia.VelriRen.Objects.Rest.References;
using Quaberia.Core.Attributes;

namespace Quaberia.VelriRen.Tasks.Rest
{
    [Task("Export Billing Cycles", "Workflow")]
    [HelpLink("velriren/export-billing-cycles.html")]
    public class ExportBillingCycles : BaseVelriRenRestExport<BillingCycle>
    {
        #region Constructors

        public ExportBillingCycles()
        {
            // Same text as the Task attribute's title.
            Name = "Export Billing Cycles";
        }

        #endregion
    }
}
