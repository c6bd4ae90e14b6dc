/*
 * Defines a workflow task that exports nominal codes from Sage 200 Online on the date-filterable
 * download base. It adds expansions for the related consolidated code, cost centre, department,
 * report category and SOFA category, then reads the nominal_codes resource with the parameters it
 * receives.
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
    [Task("Export Nominal Codes", "Workflow")]
    [HelpLink("sage-200-online/export-nominal-codes.html")]
    public class DownloadNominalCodes : BaseDateFilterableDownloadTask<NominalCode>
    {
        public DownloadNominalCodes() : base("nominal_codes") { Name = "Export Nominal Codes"; }

        #region Interface

        protected override ODataParameters GetRequestParameters()
        {
            var parameters = base.GetRequestParameters();
            // This list replaces any expansion set by the base, so all five related records must
            // be named here.
            parameters.Expand = new List<string>() { "consolidated_nominal_code", "cost_centre", "department", "report_category", "sofa_category" };
            return parameters;
        }

        protected override IEnumerable<NominalCode> GetRecords(ODataParameters parameters)
        {
            return Client.Get<NominalCode>("nominal_codes", parameters);
        }

        #endregion
    }
}
