/*
 * Exports products in one request using the base class's working date. RecordCount and
 * StartPosition are sent as query parameters and RecordLimit as the record cap, and the base class
 * serializes the response data to the output file.
 */
using System;
using System.Collections.Generic;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;
using Quaberia.Core.Objects;
using Quaberia.Core.UI;
using Quaberia.SAAS.Eskimo.Api;
using Quaberia.SAAS.Eskimo.Api.Clients;
using Quaberia.SAAS.Eskimo.Objects;

namespace Quaberia.SAAS.Eskimo.Tasks
{
    [Task("Export Products", "Workflow")]
    [Serializable]
    public class ExportProducts : EskimoBaseExportTask<Product>
    {
        /// <inheritdoc />
        public ExportProducts() : base("products")
        {
            Name = "Export Products";
        }

        /// <inheritdoc />
        protected override EskimoApiResponse<List<Product>> Export()
        {
            // Uses the token from the opened connection.
            var client = new EskimoProductsClient(EskimoConnection.Token.AccessToken, DebugLoggingEnabled);
           
            // Export data
            return client.GetProductsWithHttpInfo(_workingExportDate, RecordCount, StartPosition, recordLimit: RecordLimit);
        }
    }
}
