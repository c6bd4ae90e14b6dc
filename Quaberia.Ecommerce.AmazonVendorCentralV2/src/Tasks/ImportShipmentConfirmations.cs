/*
 * Submits retail procurement shipment confirmations one record at a time. ImportRecord sends the
 * record alone in a SubmitShipmentConfirmationsRequest through the vendor shipping client, passes
 * any response errors to LogErrors with that record, and returns the payload even when errors were
 * logged.
 */
using Quaberia.Core.Attributes;
using Quaberia.Ecommerce.AmazonVendorCentralV2.Model;
using Quaberia.Ecommerce.AmazonVendorCentralV2.Model.VendorShipment;

namespace Quaberia.Ecommerce.AmazonVendorCentralV2.Tasks
{
    [Task("Import Retail Procurement Shipment Confirmations", "Workflow")]
    [HelpLink("amazon-vendor-central-v2/import-shipment-confirmations.html")]
    public class ImportShipmentConfirmations : BaseRetailProcurementImportTask<ShipmentConfirmation>
    {
        public ImportShipmentConfirmations() : base("retail_procurement_shipment_confirmations")
        {
            Name = "Import Retail Procurement Shipment Confirmations";
        }

        protected override TransactionIdPayload ImportRecord(ShipmentConfirmation record)
        {
            var submitShipmentConfirmationsRequest = new SubmitShipmentConfirmationsRequest
            {
                ShipmentConfirmations = new System.Collections.Generic.List<ShipmentConfirmation>()
                {
                    record
                }
            };

            var response = Client.VendorShipping.SubmitShipmentConfirmations(submitShipmentConfirmationsRequest);

            // Logging runs only when the error list is present and non-empty, and it does not stop
            // the payload from being returned.
            if (response.Errors != null && response.Errors.Count > 0)
            {
                LogErrors(record, response.Errors);
            }

            return response.Payload;
        }
    }
}
