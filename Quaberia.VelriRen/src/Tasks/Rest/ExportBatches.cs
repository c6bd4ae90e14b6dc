/*
 * Exports accounting batches through the shared REST export base and overrides nothing except the
 * task's name.
 */
using Quaberia.VelriRen.RestApiClient;
using Quaberia.VelriRen.Objects.Rest;
using Quaberia.VelriRen.Objects.Rest.References;
using Quaberia.Core.Attributes;

namespace Quaberia.VelriRen.Tasks.Rest
{
    [Task("Export Accounting Batches", "Workflow")]
    [HelpLink("velriren/export-accounting-batches.html")]
    public class ExportBatches : BaseVelriRenRestExport<Batch>
    {
        #region Constructors

        public ExportBatches()
        {
            // Same text as the Task attribute's title.
            Name = "Export Accounting Batches";
        }

        #endregion
    }
}
