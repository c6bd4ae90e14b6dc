/*
 * Submits direct fulfilment order acknowledgements to Amazon one record at a time. ImportRecord
 * wraps each record in a single-item SubmitAcknowledgementRequest and returns the transaction id
 * payload from the client call unchanged, without inspecting errors itself.
 */
using Quaberia.Core.Attributes;
using Quaberia.Ecommerce.AmazonVendorCentralV2.Model;
using Quaberia.Ecommerce.AmazonVendorCentralV2.Model.DirectFulfillmentOrders_2021_12_28;

namespace Quaberia.Ecommerce.AmazonVendorCentralV2.Tasks
{
    [Task("Import Direct Fulfilment Order Acknowledgements", "Workflow")]
    [HelpLink("amazon-vendor-central-v2/import-direct-fulfilment-order-acknowledgements.html")]
    public class ImportDirectFulfilmentOrderAcknowledgements : BaseDirectFulfilmentImportTask<OrderAcknowledgement>
    {
        public ImportDirectFulfilmentOrderAcknowledgements() : base("direct_fulfilment_order_acknowledgements")
        {
            Name = "Import Direct Fulfilment Order Acknowledgements";
        }

        protected override TransactionIdPayload ImportRecord(OrderAcknowledgement record)
        {
            // The request holds exactly this one record, so the returned transaction id refers to
            // it alone.
            SubmitAcknowledgementRequest submitAcknowledgementRequest = new SubmitAcknowledgementRequest()
            {
                OrderAcknowledgements = new System.Collections.Generic.List<OrderAcknowledgement>()
                {
                    record
                }
            };

            return Client.DirectFulfillmentOrders.SubmitAcknowledgement(submitAcknowledgementRequest);
        }
    }
}
