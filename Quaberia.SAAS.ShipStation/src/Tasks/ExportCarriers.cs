/*
 * Exports every carrier in the account as one XML list, optionally filling in each carrier's
 * Services first.
 */
using System.ComponentModel;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.SAAS.ShipStation.Model;

namespace Quaberia.SAAS.ShipStation.Tasks
{
    /// <summary>
    ///     Downloads a list of carriers configured in the account along with
    ///     the services they support.
    /// </summary>
    [Task("Export Carriers", "Workflow"), HelpLink("https://docs.example/workflow/documentation/shipstation/export-carriers.html")]
    public class ExportCarriers : BaseExportTask<Carrier>
    {
        #region Form Controls
        
        [Category("Export Settings"), DisplayName("Export Services"),
        Description("Set to true to include the services provided by each carrier in the export.")]
        public bool ExportServices { get; set; }
        
        #endregion

        public ExportCarriers() : base("carriers")
        {
            Name = "Export Carriers";
            ExportServices = false;
        }

        protected override void ExportRecords(IProgress progress, ILog log, QuaberiaObject input)
        {
            // All carriers come back in a single call with no paging, so progress is not updated
            // during this export.
            var carriers = Client.Carriers.ListCarriers();

            if (ExportServices)
            {
                foreach(var carrier in carriers)
                {
                    // This makes one extra API call per carrier, and the carrier code selects that
                    // carrier's services.
                    carrier.Services = Client.Carriers.ListServices(carrier.Code);
                }
            }

            ProcessRecords(carriers);
        }
    }
}
