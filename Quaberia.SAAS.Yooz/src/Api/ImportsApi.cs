/*
 * Uploads files to import endpoints as multipart POSTs and lists the available import
 * configurations. The three public import methods differ only in their resource path, global or
 * under an organisation unit code. All three share ImportFile, which builds the request, attaches
 * the stream under the form field "file", optionally adds a configuration code and returns the
 * response holding the task identifier.
 */
using RestSharp;
using System.Collections.Generic;
using System.IO;
using Quaberia.SAAS.Yooz.Model;

namespace Quaberia.SAAS.Yooz.Api
{
    internal class ImportsApi : BaseApi
    {
        internal ImportsApi(YoozApiClient apiClient) : base(apiClient)
        { }

        internal List<ImportConfigurationSchema> ListImportConfigurations()
        {
            return ApiClient.Get<List<ImportConfigurationSchema>>("imports/configurations");
        }

        internal ImportProcessedResponse ImportGlobalisedMasterData(Stream fileStream, string filename, string importConfigurationCode = null)
        {
            return ImportFile("importMasterData", fileStream, filename, importConfigurationCode);
        }

        internal ImportProcessedResponse ImportOrganisationalMasterData(string orgUnitCode, Stream fileStream, string filename, string importConfigurationCode = null)
        {
            return ImportFile($"orgUnits/{orgUnitCode}/importMasterData", fileStream, filename, importConfigurationCode);
        }

        internal ImportProcessedResponse ImportPurchaseOrders(string orgUnitCode, Stream fileStream, string filename, string importConfigurationCode = null)
        {
            return ImportFile($"orgUnits/{orgUnitCode}/importPurchaseOrders", fileStream, filename, importConfigurationCode);
        }

        private ImportProcessedResponse ImportFile(string resource, Stream fileStream, string filename, string importConfigurationCode = null)
        {
            // create the request
            var request = new RestRequest(resource, Method.Post);
            // The stream is supplied through a callback, so it must still be open and readable
            // when Execute runs below. The caller owns it and disposes of it.
            request.AddFile("file", () => fileStream, filename);
            // A null code leaves the parameter off the request.
            if (importConfigurationCode != null)
            {
                request.AddParameter("importConfigurationCode", importConfigurationCode);
            }

            var response = ApiClient.Execute<ImportProcessedResponse>(request);
            // Throws when the body did not deserialise into a response object.
            return ApiClient.GetDataFromResponse(response);
        }
    }
}
