/*
 * Exports item categories as they come from the API, with no expands or per-record processing.
 */
using Quaberia.Core.Attributes;
using Quaberia.Microsoft.Dynamics365BusinessCentral.ApiClient;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Interface;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Model;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Tasks
{
    [Task("Export Item Categories", "Workflow")]
    [HelpLink("https://docs.example/workflow/documentation/dynamics-365-business-central/export-item-categories.html")]
    public class ExportItemCategories : BaseExportTask<ItemCategory>
    {
        public ExportItemCategories() : base("item_categories")
        {
            Name = "Export Item Categories";
        }

        /// <summary>
        /// The only override; expands and record handling are left to the base export task.
        /// </summary>
        protected override IGettableApi<ItemCategory> GetApi()
        {
            return Client.ItemCategories;
        }
    }
}
