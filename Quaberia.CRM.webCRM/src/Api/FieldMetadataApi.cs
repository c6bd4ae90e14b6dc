using System.Collections.Generic;
using Quaberia.CRM.webCRM.Client;
using Quaberia.CRM.webCRM.Model;
using RestSharp;

namespace Quaberia.CRM.webCRM.Api
{
    /// <summary>
    /// Reads the field definitions (labels, types, choices) of the webCRM account.
    /// </summary>
    internal class FieldMetadataApi
    {
        public ApiClient ApiClient { get; private set; }

        public FieldMetadataApi(ApiClient apiClient)
        {
            ApiClient = apiClient;
        }

        public List<FieldMetadata> FieldsMetadataGet()
        {
            return ApiClient.Deserialize<List<FieldMetadata>>(ApiClient.Execute(ApiClient.NewRequest(Method.Get, "Fields/Metadata"))) ?? new List<FieldMetadata>();
        }
    }
}
