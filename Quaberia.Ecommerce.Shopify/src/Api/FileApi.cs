/*
 * Wraps two GraphQL mutations, staged upload creation and file creation, as synchronous calls.
 * Each method puts a fixed query text and the caller's variables object into a GraphQlRequest and
 * posts it to the graphql.json path through the shared client. It then calls ThrowErrors before
 * returning the deserialized response. Only top-level GraphQL errors raise an exception;
 * userErrors inside the payload come back for the caller to inspect.
 */
using Quaberia.Ecommerce.Shopify.Model.GraphQl;

namespace Quaberia.Ecommerce.Shopify.Api
{

    public class FileApi : BaseApi
    {
        public FileApi(ShopifyRestApiClient apiClient) : base(apiClient)
        {
        }

        public GraphQlResponse<StagedUploadsCreateResponse> StagedUploadsCreate(StagedUploadsCreateVariables stagedUploadInput)
        {
            var request = new GraphQlRequest<StagedUploadsCreateVariables>
            {
                Query = "mutation stagedUploadsCreate($input: [StagedUploadInput!]!) { stagedUploadsCreate(input: $input) { stagedTargets { resourceUrl url parameters { name value } } userErrors { field message } } }",
                Variables = stagedUploadInput
            };
            var graphQlResponse = ApiClient.Post<GraphQlRequest<StagedUploadsCreateVariables>, GraphQlResponse<StagedUploadsCreateResponse>>("graphql.json", request);
            graphQlResponse.ThrowErrors();
            return graphQlResponse;
        }

        public GraphQlResponse<FileCreateResponse> FileCreate(FileCreateVariables fileCreateVariables)
        {
            // The inline fragments request id for generic files, media images and videos alike, so
            // File.Id is filled for any of the three kinds.
            var request = new GraphQlRequest<FileCreateVariables>
            {
                Query = @"mutation fileCreate($files: [FileCreateInput!]!) { fileCreate(files: $files) { files { alt createdAt fileErrors { code details message } fileStatus ... on GenericFile { id }  ... on MediaImage { id } ... on Video { id } } userErrors { field message } } }",
                Variables = fileCreateVariables
            };
            var graphQlResponse = ApiClient.Post<GraphQlRequest<FileCreateVariables>, GraphQlResponse<FileCreateResponse>>("graphql.json", request);
            graphQlResponse.ThrowErrors();
            return graphQlResponse;
        }
    }
}
