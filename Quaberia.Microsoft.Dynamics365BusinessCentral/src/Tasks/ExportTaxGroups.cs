/*
 * Exports tax groups through BaseExportTask under the name "tax_groups". Only GetApi is
 * overridden, so the base class drives the whole export with no extra expansions or record
 * processing from here.
 */
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Microsoft.Dynamics365BusinessCentral.ApiClient;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Interface;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Lookup;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Objects;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Tasks
{
    // Web Service: /api/v2.0/taxGroups

    [Task("Export Tax Groups", TaskCategory.Workflow)]
    [HelpLink("https://docs.integration-platform.example/workflow/documentation/dynamics-365-business-central/export-tax-groups.html")]
    public class ExportTaxGroups : BaseExportTask<Model.TaxGroup>
    {
        public ExportTaxGroups() : base("tax_groups")
        {
            Name = "Export Tax Groups";
        }

        // BaseExportTask

        protected override IGettableApi<Model.TaxGroup> GetApi()
        {
            return Client.TaxGroups;
        }
    }
}
