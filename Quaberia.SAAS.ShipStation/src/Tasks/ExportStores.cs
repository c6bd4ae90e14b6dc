using System.ComponentModel;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.SAAS.ShipStation.Model;

namespace Quaberia.SAAS.ShipStation.Tasks
{
    /// <summary>
    /// Quaberia task to export stores.
    /// </summary>
    [Task("Export Stores", TaskGroupNames.Workflow)]
    [HelpLink("https://docs.connector.example/workflow/documentation/shipstation/export-stores.html")]
    public class ExportStores : BaseExportTask<Store>
    {
        /// <summary>
        /// Gets or sets a value indicating whether to export inactive stores.
        /// </summary>
        [Category(ConnectorConstants.ExportSettings)]
        [DisplayName("Export Inactive Stores")]
        [Description("Set to true to include inactive stores in the export.")]
        public bool ExportInactiveStores { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ExportStores" /> class.
        /// </summary>
        public ExportStores()
            : base("stores")
        {
            Name = "Export Stores";

            // Inactive stores are left out unless the user opts in.
            ExportInactiveStores = false;
        }

        /// <inheritdoc />
        protected override void ExportRecords(IProgress progress, ILog log, QuaberiaObject input)
        {
            // The whole store list comes from one call and goes to ProcessRecords at once; no
            // paging is done here.
            var storesResponse = Client.Stores.ListStores(showInactive: ExportInactiveStores);
            ProcessRecords(storesResponse);
        }
    }
}
