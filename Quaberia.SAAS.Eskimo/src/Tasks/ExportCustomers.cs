/*
 * Exports customers in one request. It passes the base class's working date (DateTime.MinValue
 * when ExportAll is set, otherwise ExportDate) and RecordLimit, and the base class writes the
 * result to the output file.
 */
using System;
using System.Collections.Generic;
using Quaberia.Core.Attributes;
using Quaberia.SAAS.Eskimo.Api;
using Quaberia.SAAS.Eskimo.Api.Clients;
using Quaberia.SAAS.Eskimo.Objects;

namespace Quaberia.SAAS.Eskimo.Tasks
{
    [Task("Export Customers", "Workflow")]
    [Serializable]
    public class ExportCustomers : EskimoBaseExportTask<Customer>
    {
        /// <inheritdoc />
        public ExportCustomers() : base("customers")
        {
            Name = "Export Customers";
        }

        /// <inheritdoc />
        protected override EskimoApiResponse<List<Customer>> Export()
        {
            // Built on each run from the token obtained when the connection was opened.
            var client = new EskimoCustomersClient(EskimoConnection.Token.AccessToken, DebugLoggingEnabled);

            // Export data
            return client.GetCustomersWithHttpInfo(_workingExportDate, RecordLimit);
        }
    }
}
