/*
 * Submits direct fulfilment shipment confirmations one record at a time. ImportRecord places the
 * record alone in a SubmitShipmentConfirmationsRequest and returns the shipping client's
 * transaction id payload as is. The Model.DirectFulfillmentShipping_2021_12_28 qualification names
 * this confirmation type, which is distinct from the VendorShipment ShipmentConfirmation used by
 * the retail procurement import.
 */
using Quaberia.Core.Attributes;
using Quaberia.Ecommerce.AmazonVendorCentralV2.Model;
using Quaberia.Ecommerce.AmazonVendorCentralV2.Model.DirectFulfillmentShipping_2021_12_28;

namespace Quaberia.Ecommerce.AmazonVendorCentralV2.Tasks
{
    [Task("Import Direct Fulfilment Shipment Confirmations", "Workflow")]
    [HelpLink("amazon-vendor-central-v2/import-direct-fulfilment-shipment-confirmations.html")]
    public class ImportDirectFulfilmentShipmentConfirmations : BaseDirectFulfilmentImportTask<Model.DirectFulfillmentShipping_2021_12_28.ShipmentConfirmation>
    {
        public ImportDirectFulfilmentShipmentConfirmations() : base("direct_fulfilment_shipment_confirmations")
        {
            Name = "Import Direct Fulfilment Shipment Confirmations";
        }

        protected override TransactionIdPayload ImportRecord(Model.DirectFulfillmentShipping_2021_12_28.ShipmentConfirmation record)
        {
            // Exactly one confirmation goes in each request, so each returned transaction id maps
            // to one record.
            SubmitShipmentConfirmationsRequest submitShipmentConfirmationsRequest = new SubmitShipmentConfirmationsRequest()
            {
                ShipmentConfirmations = new System.Collections.Generic.List<Model.DirectFulfillmentShipping_2021_12_28.ShipmentConfirmation>()
                {
                    record
                }
            };

            return Client.DirectFulfillmentShipping.SubmitShipmentConfirmations(submitShipmentConfirmationsRequest);
        }
    }
}
