/*
 * Wraps the CRM v4 associations endpoints. Each method puts the two object types into a path and
 * hands it to the shared API client, along with any batch request body. The client makes the call
 * and deserialises the reply into the named result type. The methods share no state and can be
 * called in any order.
 */
using RestSharp;
using System;
using Quaberia.CRM.HubSpot.Api.Objects;

namespace Quaberia.CRM.HubSpot.Api
{
    public class AssociationApi : BaseApi
    {
        public AssociationApi(HubSpotApiClient apiClient)
            : base(apiClient)
        {
        }

        /// <summary>
        /// Lists the association label definitions from the first object type to the second; both
        /// type strings are placed into the path as given, without escaping.
        /// </summary>
        public ResultList<AssociationDefinition> ReadDefinitions(String fromObjectType, String toObjectType)
        {
            var url = $"crm/v4/associations/{fromObjectType}/{toObjectType}/labels";

            return ApiClient.Get<ResultList<AssociationDefinition>>(url);
        }

        public BatchReadResponse<BatchReadAssociationsResult> BatchRead(String fromObjectType, String toObjectType, BatchReadAssociationsRequest batchReadRequest)
        {
            var url = $"crm/v4/associations/{fromObjectType}/{toObjectType}/batch/read";

            return ApiClient.Post<BatchReadAssociationsRequest, BatchReadResponse<BatchReadAssociationsResult>>(url, batchReadRequest);
        }

        public BatchReadResponse<BatchCreateAssociationsResult> BatchCreate(String fromObjectType, String toObjectType, BatchCreateAssociationsRequest batchCreateRequest)
        {
            var url = $"crm/v4/associations/{fromObjectType}/{toObjectType}/batch/create";

            return ApiClient.Post<BatchCreateAssociationsRequest, BatchReadResponse<BatchCreateAssociationsResult>>(url, batchCreateRequest);
        }

        /// <summary>
        /// Posts to the associate/default path, which takes its own request and result types,
        /// separate from the labelled batch create above.
        /// </summary>
        public BatchReadResponse<BatchCreateDefaultAssociationsResult> BatchCreateDefault(String fromObjectType, String toObjectType, BatchCreateDefaultAssociationsRequest batchCreateRequest)
        {
            var url = $"crm/v4/associations/{fromObjectType}/{toObjectType}/batch/associate/default";

            return ApiClient.Post<BatchCreateDefaultAssociationsRequest, BatchReadResponse<BatchCreateDefaultAssociationsResult>>(url, batchCreateRequest);
        }
    }
}
