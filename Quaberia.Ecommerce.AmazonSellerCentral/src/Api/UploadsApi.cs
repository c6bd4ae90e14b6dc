/*
 * Requests an upload destination for a resource by checking the required inputs, packing them into
 * query parameters and posting them through the shared client.
 */
using System.Collections.Generic;
using RestSharp;
using Quaberia.Ecommerce.AmazonSellerCentral.Model.Uploads_2020_11_01;
using Quaberia.Ecommerce.AmazonSpApi.Api;
using Quaberia.Ecommerce.AmazonSpApi.Model;

namespace Quaberia.Ecommerce.AmazonSellerCentral.Api
{
    public class UploadsApi : BaseApi
    {
        public UploadsApi(AmazonSellerCentralClient client) : base(client) { }

        [RateLimit(0.1, 5)]
        public ApiResponse<UploadDestination> CreateUploadDestinationForResource(List<string> marketplaceIds, string contentMD5, string resource, string contentType = null)
        {
            // All three required inputs are checked before any request is built; contentType alone
            // may be null, and it is only sent when it is set.
            this.AssertParameterProvided(marketplaceIds, nameof(marketplaceIds), nameof(CreateUploadDestinationForResource));
            this.AssertParameterProvided(contentMD5, nameof(contentMD5), nameof(CreateUploadDestinationForResource));
            this.AssertParameterProvided(resource, nameof(resource), nameof(CreateUploadDestinationForResource));

            var queryParams = new List<Parameter>();
            // Marketplace IDs travel as one comma-joined value, so ["A","B"] becomes "A,B".
            queryParams.Add(new QueryParameter("marketplaceIds", string.Join(",", marketplaceIds), true));
            queryParams.Add(new QueryParameter("contentMD5", contentMD5, true));
            queryParams.Add(new QueryParameter("resource", resource, true));

            if (contentType != null)
            {
                queryParams.Add(new QueryParameter("contentType", contentType, true));
            }

            // The resource is sent twice, as a query value and as the last path segment; the first
            // argument names the call as "UploadsApi.CreateUploadDestinationForResource".
            return ApiClient.Post<ApiResponse<UploadDestination>>(
                nameof(UploadsApi) + "." + nameof(CreateUploadDestinationForResource),
                "/uploads/2020-11-01/uploadDestinations/" + resource,
                queryParams);
        }
    }
}
