using RestSharp;
using System.Collections.Generic;
using Quaberia.SAAS.DhlExpress.Model;
using Quaberia.SAAS.DhlExpress.Model.CreateShipmentRequest;
using Quaberia.SAAS.DhlExpress.Model.CreateShipmentResponse;
using Quaberia.SAAS.DhlExpress.Model.UploadInvoiceDataRequest;
using Parameter = RestSharp.Parameter;

namespace Quaberia.SAAS.DhlExpress.Api
{
    /// <summary>
    /// Shipment endpoints: create a shipment and upload invoice data for an existing shipment.
    /// </summary>
    public class ShipmentApi : BaseApi
    {
        public ShipmentApi(DhlExpressApiClient apiClient) : base(apiClient)
        {
        }

        /// <summary>
        /// Sends a request to create a shipment. You can create a shipment for any MyDHL API product using this method. This method is the first step in the MyDHL API workflow.
        /// </summary>
        /// <returns>The response is returned with a shipment tracking number, which can be used for pick-up, tracking, and proof of delivery queries</returns>
        public CreateShipmentResponse CreateShipment(Shipment shipment, bool? strictValidation = null)
        {
            var parameters = new List<Parameter>();
            if (strictValidation != null)
            {
                // A boolean's ToString gives "True" or "False". Lowercasing sends the JSON-style
                // "true" or "false" in the query string.
                parameters.Add(new QueryParameter("strictValidation", strictValidation.Value.ToString().ToLower()));
            }

            // When strictValidation is null, no parameter is sent and the service applies its own
            // default.
            return ApiClient.Post<Shipment, CreateShipmentResponse>("shipments", shipment, parameters);
        }

        /// <summary>
        /// Sends a request to upload invoice to DHL Express System
        /// </summary>
        public UploadInvoiceDataResponse UploadInvoiceData(string shipmentTrackingNumber, UploadInvoiceDataRequest invoiceData)
        {
            // The tracking number goes into the path as given, without escaping. It should
            // therefore be a plain tracking number with no reserved URL characters.
            return ApiClient.Patch<UploadInvoiceDataRequest, UploadInvoiceDataResponse>($"shipments/{shipmentTrackingNumber}/upload-invoice-data", invoiceData);
        }
    }
}
