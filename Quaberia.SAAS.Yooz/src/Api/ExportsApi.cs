/*
 * Wraps the export endpoints on the shared client. It lists export configurations and export
 * results, either globally or under an organisation unit code, downloads a generated file's bytes
 * and marks a file as downloaded. Resource paths are relative to the client's API base. The list
 * calls go through Get, which throws when the body cannot be deserialised. Download and mark go
 * through Execute, which throws on error statuses.
 */
using RestSharp;
using System.Net.Http;
using Quaberia.SAAS.Yooz.Model;

namespace Quaberia.SAAS.Yooz.Api
{
    internal class ExportsApi : BaseApi
    {
        internal ExportsApi(YoozApiClient apiClient) : base(apiClient)
        { }

        internal ExportConfigurationsList ListExportConfigurations()
        {
            return ApiClient.Get<ExportConfigurationsList>("exports");
        }

        internal ExportConfigurationsList ListExportConfigurationsForOrganisation(string orgUnitCode)
        {
            return ApiClient.Get<ExportConfigurationsList>($"orgUnits/{orgUnitCode}/exports");
        }

        internal ExportResultList ListExports()
        {
            return ApiClient.Get<ExportResultList>("exportResults");
        }

        internal ExportResultList ListExportsForOrganisation(string orgUnitCode)
        {
            return ApiClient.Get<ExportResultList>($"orgUnits/{orgUnitCode}/exportResults");
        }

        internal ExportResultList ListExportsForOrganisationAndExportConfiguration(string orgUnitCode, string exportConfigCode)
        {
            return ApiClient.Get<ExportResultList>($"orgUnits/{orgUnitCode}/exports/{exportConfigCode}/results");
        }

        internal byte[] DownloadExportFile(int generatedFileId, bool? ignoreMarkAsDownloaded = null)
        {
            // send the request with the response as an untyped object
            RestRequest request = new RestRequest($"exportResults/{generatedFileId}");
            // When the value is null the parameter is left off, so the server's own default
            // applies. Otherwise it is sent as lowercase "true" or "false".
            if (ignoreMarkAsDownloaded != null)
            {
                request.AddParameter("ignoreMarkAsDownloaded", ignoreMarkAsDownloaded.Value ? "true" : "false");
            }
            // RawBytes returns the body unparsed, so file content never passes through the JSON
            // deserialiser.
            return ApiClient.Execute(request).RawBytes;
        }

        internal void MarkExportFileAsDownloaded(int generatedFileId)
        {
            // send the request without a response object
            RestRequest request = new RestRequest($"exportResults/{generatedFileId}/markAsDownloaded", Method.Post);
            // The response is discarded, but an error status still throws inside Execute.
            ApiClient.Execute(request);
        }
    }
}
