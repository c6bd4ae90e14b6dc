/*
 * Maps vendor payments onto the shared client for get, list, create and update over the
 * vendorPayments entity set. It has no bound actions. Keyed calls produce paths like
 * "vendorPayments(abc)", and OData options are forwarded only on reads.
 */
using System.Collections.Generic;
using RestSharp;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Interface;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Model;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Objects;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.ApiClient
{
    public class VendorPaymentApi : BaseApi, IGettableApi<VendorPayment>, ICreateableApi<VendorPayment>, IUpdateableApi<VendorPayment>
    {
        public VendorPaymentApi(Dynamics365BusinessCentralClient apiClient) : base(apiClient) { }

        public VendorPayment Get(string id, ODataParameters parameters = null)
        {
            return ApiClient.Get<VendorPayment>("vendorPayments(" + id + ")", parameters);
        }

        public ListResponse<VendorPayment> List(ODataParameters parameters = null)
        {
            return ApiClient.Get<ListResponse<VendorPayment>>("vendorPayments", parameters);
        }

        /// <summary>
        /// Create posts the record to the unkeyed collection path and returns whatever the client
        /// deserializes from the response.
        /// </summary>
        public VendorPayment Create(VendorPayment record)
        {
            return ApiClient.Post<VendorPayment>("vendorPayments", record);
        }

        /// <summary>
        /// The key for the PATCH comes from record.Id. If record is null, reading its Id throws a
        /// NullReferenceException before any request is made.
        /// </summary>
        public VendorPayment Update(VendorPayment record)
        {
            return ApiClient.Patch<VendorPayment>("vendorPayments(" + record.Id + ")", record);
        }
    }
}
