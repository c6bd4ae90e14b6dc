/*
 * Defines a workflow task that exports cost centres from Sage 200 Online through the
 * date-filterable download base, relying on the base request parameters since it does not override
 * them.
 */
using System.Collections.Generic;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.ERP.Sage200Online.ApiClient;
using Quaberia.ERP.Sage200Online.Objects;

namespace Quaberia.ERP.Sage200Online.Tasks
{
    [Task("Export Cost Centres", "Workflow")]
    [HelpLink("sage-200-online/export-cost-centres.html")]
    public class DownloadCostCentres : BaseDateFilterableDownloadTask<CostCentre>
    {
        public DownloadCostCentres() : base("cost_centres") { Name = "Export Cost Centres"; }

        #region Interface

        protected override IEnumerable<CostCentre> GetRecords(ODataParameters parameters)
        {
            // Passes the parameters straight to the client's cost_centres resource; this task adds
            // no expansions of its own.
            return Client.Get<CostCentre>("cost_centres", parameters);
        }

        #endregion
    }
}
