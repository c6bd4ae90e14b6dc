/*
 * Submits retail procurement order acknowledgements one record at a time. ImportRecord places the
 * record alone in the Acknowledgements list of a SubmitAcknowledgementRequest, sends it to the
 * vendor orders client, logs any response errors against the record, and returns the response
 * payload regardless.
 */
using Quaberia.Core.Attributes;
using Quaberia.Ecommerce.AmazonVendorCentralV2.Model;
using Quaberia.Ecommerce.AmazonVendorCentralV2.Model.VendorOrder;

namespace Quaberia.Ecommerce.AmazonVendorCentralV2.Tasks
{
    [Task("Import Retail Procurement Order Acknowledgements", "Workflow")]
    [HelpLink("amazon-vendor-central-v2/import-purchase-order-acknowledgements.html")]
    public class ImportPurchaseOrderAcknowledgements : BaseRetailProcurementImportTask<OrderAcknowledgement>
    {
        public ImportPurchaseOrderAcknowledgements() : base("retail_procurement_order_acknowledgements")
        {
            Name = "Import Retail Procurement Order Acknowledgements";
        }

        protected override TransactionIdPayload ImportRecord(OrderAcknowledgement record)
        {
            // This is the VendorOrder request type, whose list is Acknowledgements, not the
            // OrderAcknowledgements list used by the direct fulfilment request.
            var submitAcknowledgementRequest = new SubmitAcknowledgementRequest
            {
                Acknowledgements = new System.Collections.Generic.List<OrderAcknowledgement>()
                {
                    record
                }
            };

            var response = Client.VendorOrders.SubmitAcknowledgement(submitAcknowledgementRequest);

            if (response.Errors != null && response.Errors.Count > 0)
            {
                LogErrors(record, response.Errors);
            }

            return response.Payload;
        }
    }
}
