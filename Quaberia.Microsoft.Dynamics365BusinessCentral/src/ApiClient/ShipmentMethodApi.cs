/*
 * Wraps the shipmentMethods entity set for get, list, create and update. Each method turns its
 * arguments into a relative path on the shared client, and keyed paths place the id verbatim in
 * parentheses, for example "shipmentMethods(abc)".
 */
using System.Collections.Generic;
using RestSharp;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Interface;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Model;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Objects;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.ApiClient
{
    public class ShipmentMethodApi : BaseApi, IGettableApi<ShipmentMethod>, ICreateableApi<ShipmentMethod>, IUpdateableApi<ShipmentMethod>
    {
        public ShipmentMethodApi(Dynamics365BusinessCentralClient apiClient) : base(apiClient) { }

        public ShipmentMethod Get(string id, ODataParameters parameters = null)
        {
            return ApiClient.Get<ShipmentMethod>("shipmentMethods(" + id + ")", parameters);
        }

        public ListResponse<ShipmentMethod> List(ODataParameters parameters = null)
        {
            return ApiClient.Get<ListResponse<ShipmentMethod>>("shipmentMethods", parameters);
        }

        /// <summary>
        /// Create posts to the collection path without a key. The record is passed to the client as
        /// the body.
        /// </summary>
        public ShipmentMethod Create(ShipmentMethod record)
        {
            return ApiClient.Post<ShipmentMethod>("shipmentMethods", record);
        }

        /// <summary>
        /// Update reads the key from record.Id rather than taking a separate id argument, so the
        /// record must carry a valid Id.
        /// </summary>
        public ShipmentMethod Update(ShipmentMethod record)
        {
            return ApiClient.Patch<ShipmentMethod>("shipmentMethods(" + record.Id + ")", record);
        }
    }
}
