/*
 * Defines a workflow task that exports departments from Sage 200 Online through the
 * date-filterable download base, keeping the base request parameters.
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
    [Task("Export Departments", "Workflow")]
    [HelpLink("sage-200-online/export-departments.html")]
    public class DownloadDepartments : BaseDateFilterableDownloadTask<Department>
    {
        public DownloadDepartments() : base("departments") { Name = "Export Departments"; }

        #region Interface

        protected override IEnumerable<Department> GetRecords(ODataParameters parameters)
        {
            // Reads the departments resource with the parameters passed in; this task requests no
            // expansions.
            return Client.Get<Department>("departments", parameters);
        }

        #endregion
    }
}
