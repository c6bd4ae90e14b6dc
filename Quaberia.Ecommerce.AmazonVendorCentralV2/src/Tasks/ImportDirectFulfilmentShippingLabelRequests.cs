/*
 * Submits direct fulfilment shipping label requests one record at a time. ImportRecord wraps the
 * record in a single-item SubmitShippingLabelsRequest, sends it through the shipping client, and
 * returns the transaction id payload unchanged. No response errors are inspected here, unlike the
 * retail procurement imports.
 */
using Quaberia.Core.Attributes;
using Quaberia.Ecommerce.AmazonVendorCentralV2.Model;
using Quaberia.Ecommerce.AmazonVendorCentralV2.Model.DirectFulfillmentShipping_2021_12_28;

namespace Quaberia.Ecommerce.AmazonVendorCentralV2.Tasks
{
    [Task("Import Direct Fulfilment Shipping Label Requests", "Workflow")]
    [HelpLink("amazon-vendor-central-v2/import-direct-fulfilment-shipping-label-requests.html")]
    public class ImportDirectFulfilmentShippingLabelRequests : BaseDirectFulfilmentImportTask<Model.DirectFulfillmentShipping_2021_12_28.ShippingLabelRequest>
    {
        public ImportDirectFulfilmentShippingLabelRequests() : base("direct_fulfilment_shipping_label_requests")
        {
            Name = "Import Direct Fulfilment Shipping Label Requests";
        }

        protected override TransactionIdPayload ImportRecord(Model.DirectFulfillmentShipping_2021_12_28.ShippingLabelRequest record)
        {
            // With one label request per submission, each returned transaction id refers to
            // exactly this record.
            SubmitShippingLabelsRequest submitShippingLabelsRequest = new SubmitShippingLabelsRequest()
            {
                ShippingLabelRequests = new System.Collections.Generic.List<Model.DirectFulfillmentShipping_2021_12_28.ShippingLabelRequest>()
                {
                    record
                }
            };

            return Client.DirectFulfillmentShipping.SubmitShippingLabelRequest(submitShippingLabelsRequest);
        }
    }
}
