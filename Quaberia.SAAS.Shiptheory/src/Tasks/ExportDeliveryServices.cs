/*
 * Exports every outgoing delivery service returned by a single API call, with no paging or
 * filtering; InCount falls back to the number of records written.
 */
using Quaberia.Core.Attributes;
using Quaberia.SAAS.Shiptheory.Model;

namespace Quaberia.SAAS.Shiptheory.Tasks
{
    [Task("Export Delivery Services", "Workflow")]
    [HelpLink("shiptheory/export-delivery-services.html")]
    public class ExportDeliveryServices : BaseExportTask<DeliveryService>
    {
        public ExportDeliveryServices() : base("delivery_services")
        {
            Name = "Export Delivery Services";
        }

        protected override void RunExport()
        {
            var response = Client.DeliveryServices.GetOutgoingServices();
            SerializeRecords(response.DeliveryServices);
        }
    }
}
