/*
 * Exports shipment methods through BaseExportTask under the name "shipment_methods". Only GetApi
 * is overridden, so this class adds no expansions and no per-record processing.
 */
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Microsoft.Dynamics365BusinessCentral.ApiClient;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Interface;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Lookup;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Objects;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Tasks
{
    // Web Service: /api/v2.0/shipmentMethods

    [Task("Export Shipment Methods", TaskCategory.Workflow)]
    [HelpLink("https://docs.integration-platform.example/workflow/documentation/dynamics-365-business-central/export-shipment-methods.html")]
    public class ExportShipmentMethods : BaseExportTask<Model.ShipmentMethod>
    {
        public ExportShipmentMethods() : base("shipment_methods")
        {
            Name = "Export Shipment Methods";
        }

        // BaseExportTask

        protected override IGettableApi<Model.ShipmentMethod> GetApi()
        {
            return Client.ShipmentMethods;
        }
    }
}
