/*
 * Wraps the direct fulfillment shipping operations as synchronous calls. Each one builds a
 * resource path under the shipping root, and for the listing calls a list of query parameters,
 * then passes them to ApiClient.Get or ApiClient.Post with a label made of the class name, a dot
 * and the method name. The three listing methods (labels, customer invoices, packing slips) build
 * their queries the same way. Single-item lookups put the purchase order number at the end of the
 * path. Submit methods post a request body and get back a TransactionIdPayload.
 */
using System;
using System.Collections.Generic;
using RestSharp;
using Quaberia.Ecommerce.AmazonVendorCentralV2.Model;
using Quaberia.Ecommerce.AmazonSpApi.Api;
using Quaberia.Ecommerce.AmazonVendorCentralV2.Model.DirectFulfillmentShipping_2021_12_28;

namespace Quaberia.Ecommerce.AmazonVendorCentralV2.Api
{
    public class DirectFulfillmentShippingApi : BaseApi
    {
        /// <summary>
        /// The class declares no fields, so every call depends only on the client handed to the
        /// base class here.
        /// </summary>
        public DirectFulfillmentShippingApi(AmazonVendorCentralClient client) : base(client)
        {
        }
        #region Synchronous Operations
        /// <summary>
        /// Gets shipping labels based on created date range, shipFromPartyId, and limit.
        /// </summary>
        /// <param name="createdAfter"></param>
        /// <param name="createdBefore"></param>
        /// <param name="shipFromPartyId"> (optional)</param>
        /// <param name="limit"> (optional)</param>
        /// <param name="sortOrder"> (optional)</param>
        /// <param name="nextToken"> (optional)</param>
        [RateLimit(10, 10)]
        public ShippingLabelList GetShippingLabels(DateTime? createdAfter, DateTime? createdBefore, string shipFromPartyId = null, int? limit = null, string sortOrder = null, string nextToken = null)
        {
            const string resourcePath = "/vendor/directFulfillment/shipping/2021-12-28/shippingLabels";
            // Starts empty, and each filter below is added only when it is set. With every
            // optional argument left null, an empty list is passed rather than null.
            var queryParams = new List<Parameter>();

            // Converts to UTC before formatting so the literal Z suffix holds. For example, a
            // local 14:30 on a machine at UTC+2 goes out as 12:30:00.000Z after the yyyy-MM-dd
            // date part. A value already of Utc kind is left unchanged, and one of Unspecified
            // kind is treated as local. Invariant culture keeps ':' as the time separator, which
            // the custom format would otherwise take from the current culture.
            if (createdAfter != null) queryParams.Add(new QueryParameter("createdAfter", createdAfter.Value.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ss.fffZ", System.Globalization.CultureInfo.InvariantCulture), true));
            // Uses the same conversion as createdAfter. The two bounds are not compared with each
            // other here, so the range is sent as given.
            if (createdBefore != null) queryParams.Add(new QueryParameter("createdBefore", createdBefore.Value.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ss.fffZ", System.Globalization.CultureInfo.InvariantCulture), true));
            // Null and empty strings are both skipped, so passing "" is the same as leaving the
            // filter out.
            if (!String.IsNullOrEmpty(shipFromPartyId)) queryParams.Add(new QueryParameter("shipFromPartyId", shipFromPartyId, true));
            // Only null is skipped, so zero or negative limits are still sent. A limit of 50 goes
            // out as the text "50".
            if (limit != null) queryParams.Add(new QueryParameter("limit", limit.ToString(), true));
            if (!String.IsNullOrEmpty(sortOrder)) queryParams.Add(new QueryParameter("sortOrder", sortOrder, true));
            // The paging token is sent together with any other filters that were given, not in
            // place of them.
            if (!String.IsNullOrEmpty(nextToken)) queryParams.Add(new QueryParameter("nextToken", nextToken, true));

            // The first argument reads "DirectFulfillmentShippingApi.GetShippingLabels". Using
            // nameof keeps it in step if either name is renamed.
            return ApiClient.Get<ShippingLabelList>(nameof(DirectFulfillmentShippingApi) + "." + nameof(GetShippingLabels), resourcePath, queryParams);
        }

        /// <summary>
        /// Submits multiple shipping label requests.
        /// </summary>
        /// <param name="body"></param>
        [RateLimit(10, 10)]
        public TransactionIdPayload SubmitShippingLabelRequest(SubmitShippingLabelsRequest body)
        {
            // Posts to the same collection path that GetShippingLabels reads from. The reply is a
            // transaction id payload, not the labels themselves.
            return ApiClient.Post<SubmitShippingLabelsRequest, TransactionIdPayload>(nameof(DirectFulfillmentShippingApi) + "." + nameof(SubmitShippingLabelRequest), "/vendor/directFulfillment/shipping/2021-12-28/shippingLabels", body);
        }

        /// <summary>
        /// Get shipping label for PO number
        /// </summary>
        /// <param name="purchaseOrderNumber"></param>
        [RateLimit(10, 10)]
        public ShippingLabel GetShippingLabel(string purchaseOrderNumber)
        {
            // The purchase order number is concatenated directly as the last path segment, so
            // "PO123" gives shippingLabels/PO123.
            var resourcePath = "/vendor/directFulfillment/shipping/2021-12-28/shippingLabels/" + purchaseOrderNumber;

            // Passes null instead of a query list, since this lookup needs only the path.
            return ApiClient.Get<ShippingLabel>(nameof(DirectFulfillmentShippingApi) + "." + nameof(GetShippingLabel), resourcePath, null);
        }

        /// <summary>
        /// Creates shipping labels.
        /// </summary>
        /// <param name="body"></param>
        /// <param name="purchaseOrderNumber"></param>
        [RateLimit(10, 10)]
        public ShippingLabel CreateShippingLabels(CreateShippingLabelsRequest body, string purchaseOrderNumber)
        {
            // Builds the same path as GetShippingLabel. Only the HTTP method (POST here, GET
            // there) tells the two operations apart.
            var resourcePath = "/vendor/directFulfillment/shipping/2021-12-28/shippingLabels/" + purchaseOrderNumber;

            // Unlike the submit methods, this POST is read back as a ShippingLabel.
            return ApiClient.Post<CreateShippingLabelsRequest, ShippingLabel>(nameof(DirectFulfillmentShippingApi) + "." + nameof(CreateShippingLabels), resourcePath, body);
        }

        /// <summary>
        /// Submits multiple shipping confirmation requests.
        /// </summary>
        /// <param name="body"></param>
        [RateLimit(10, 10)]
        public TransactionIdPayload SubmitShipmentConfirmations(SubmitShipmentConfirmationsRequest body)
        {
            // Posts the whole confirmation batch to the shipmentConfirmations path and returns
            // only a transaction id payload.
            return ApiClient.Post<SubmitShipmentConfirmationsRequest, TransactionIdPayload>(nameof(DirectFulfillmentShippingApi) + "." + nameof(SubmitShipmentConfirmations), "/vendor/directFulfillment/shipping/2021-12-28/shipmentConfirmations", body);
        }

        /// <summary>
        /// Submits batch shipment status updates.
        /// </summary>
        /// <param name="body"></param>
        [RateLimit(10, 10)]
        public TransactionIdPayload SubmitShipmentStatusUpdates(SubmitShipmentStatusUpdatesRequest body)
        {
            // Status updates go to their own shipmentStatusUpdates path; like the other submits,
            // the reply is a transaction id payload.
            return ApiClient.Post<SubmitShipmentStatusUpdatesRequest, TransactionIdPayload>(nameof(DirectFulfillmentShippingApi) + "." + nameof(SubmitShipmentStatusUpdates), "/vendor/directFulfillment/shipping/2021-12-28/shipmentStatusUpdates",
                body);
        }

        /// <summary>
        /// Get customer invoice by PO number
        /// </summary>
        /// <param name="purchaseOrderNumber"></param>
        [RateLimit(10, 10)]
        public CustomerInvoice GetCustomerInvoice(string purchaseOrderNumber)
        {
            // Customer invoices are looked up by purchase order number, with the path built the
            // same way as the label lookup.
            var resourcePath = "/vendor/directFulfillment/shipping/2021-12-28/customerInvoices/" + purchaseOrderNumber;

            return ApiClient.Get<CustomerInvoice>(nameof(DirectFulfillmentShippingApi) + "." + nameof(GetCustomerInvoice), resourcePath, null);
        }

        /// <summary>
        /// Get customer invoices.
        /// </summary>
        /// <param name="createdAfter"></param>
        /// <param name="createdBefore"></param>
        /// <param name="shipFromPartyId"></param>
        /// <param name="limit"> (optional)</param>
        /// <param name="sortOrder"> (optional)</param>
        /// <param name="nextToken"> (optional)</param>
        [RateLimit(10, 10)]
        public CustomerInvoiceList GetCustomerInvoices(DateTime? createdAfter, DateTime? createdBefore, string shipFromPartyId = null, int? limit = null, string sortOrder = null, string nextToken = null)
        {
            const string resourcePath = "/vendor/directFulfillment/shipping/2021-12-28/customerInvoices";
            // The query building below mirrors GetShippingLabels step for step: the same UTC date
            // format, the same skipping of null and empty values, and the same paging token. A
            // change to one should be made to both.
            var queryParams = new List<Parameter>();

            if (createdAfter != null) queryParams.Add(new QueryParameter("createdAfter", createdAfter.Value.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ss.fffZ", System.Globalization.CultureInfo.InvariantCulture), true));
            if (createdBefore != null) queryParams.Add(new QueryParameter("createdBefore", createdBefore.Value.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ss.fffZ", System.Globalization.CultureInfo.InvariantCulture), true));
            if (!String.IsNullOrEmpty(shipFromPartyId)) queryParams.Add(new QueryParameter("shipFromPartyId", shipFromPartyId, true));
            if (limit != null) queryParams.Add(new QueryParameter("limit", limit.ToString(), true));
            if (!String.IsNullOrEmpty(sortOrder)) queryParams.Add(new QueryParameter("sortOrder", sortOrder, true));
            if (!String.IsNullOrEmpty(nextToken)) queryParams.Add(new QueryParameter("nextToken", nextToken, true));

            return ApiClient.Get<CustomerInvoiceList>(nameof(DirectFulfillmentShippingApi) + "." + nameof(GetCustomerInvoices), resourcePath, queryParams);
        }

        /// <summary>
        /// Get packing slip by PO number
        /// </summary>
        /// <param name="purchaseOrderNumber"></param>
        [RateLimit(10, 10)]
        public PackingSlip GetPackingSlip(string purchaseOrderNumber)
        {
            var resourcePath = "/vendor/directFulfillment/shipping/2021-12-28/packingSlips/" + purchaseOrderNumber;

            return ApiClient.Get<PackingSlip>(nameof(DirectFulfillmentShippingApi) + "." + nameof(GetPackingSlip), resourcePath, null);
        }

        /// <summary>
        /// Gets packing slips based on created date range, shipFromPartyId, and limit.
        /// </summary>
        /// <param name="createdAfter"></param>
        /// <param name="createdBefore"></param>
        /// <param name="shipFromPartyId"> (optional)</param>
        /// <param name="limit"> (optional)</param>
        /// <param name="sortOrder"> (optional)</param>
        /// <param name="nextToken"> (optional)</param>
        [RateLimit(10, 10)]
        public PackingSlipList GetPackingSlips(DateTime? createdAfter, DateTime? createdBefore, string shipFromPartyId = null, int? limit = null, string sortOrder = null, string nextToken = null)
        {
            const string resourcePath = "/vendor/directFulfillment/shipping/2021-12-28/packingSlips";
            // Built the same way as the label and invoice listings. Any change to date formatting
            // or filter handling needs to be repeated in all three.
            var queryParams = new List<Parameter>();

            if (createdAfter != null) queryParams.Add(new QueryParameter("createdAfter", createdAfter.Value.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ss.fffZ", System.Globalization.CultureInfo.InvariantCulture), true));
            if (createdBefore != null) queryParams.Add(new QueryParameter("createdBefore", createdBefore.Value.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ss.fffZ", System.Globalization.CultureInfo.InvariantCulture), true));
            if (!String.IsNullOrEmpty(shipFromPartyId)) queryParams.Add(new QueryParameter("shipFromPartyId", shipFromPartyId, true));
            if (limit != null) queryParams.Add(new QueryParameter("limit", limit.ToString(), true));
            if (!String.IsNullOrEmpty(sortOrder)) queryParams.Add(new QueryParameter("sortOrder", sortOrder, true));
            if (!String.IsNullOrEmpty(nextToken)) queryParams.Add(new QueryParameter("nextToken", nextToken, true));

            return ApiClient.Get<PackingSlipList>(nameof(DirectFulfillmentShippingApi) + "." + nameof(GetPackingSlips), resourcePath, queryParams);
        }
        #endregion
    }
}
