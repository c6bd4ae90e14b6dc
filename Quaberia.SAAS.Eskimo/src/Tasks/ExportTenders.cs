/*
 * Exports tender types in a single request with no date window, passing the three FilterEnum
 * settings for credit card, range and active tenders. The base class writes the response data to
 * the output file.
 */
using System;
using System.Collections.Generic;
using Quaberia.Core.Attributes;
using Quaberia.SAAS.Eskimo.Api;
using Quaberia.SAAS.Eskimo.Api.Clients;
using Quaberia.SAAS.Eskimo.Objects;

namespace Quaberia.SAAS.Eskimo.Tasks
{
    [Task("Export Tender Types", "Workflow")]
    [Serializable]
    public class ExportTenders : EskimoBaseTenderExportTask<TenderTypes>
    {
        /// <inheritdoc />
        public ExportTenders() : base("tender_types")
        {
            Name = "Export Tender Types";
        }

        /// <inheritdoc />
        protected override EskimoApiResponse<List<TenderTypes>> Export()
        {
            // Uses the token from the opened connection.
            var client = new EskimoTendersClient(EskimoConnection.Token.AccessToken, DebugLoggingEnabled);

            // Export data
            return client.GetTendersWithHttpInfo(CreditCardTenders, EskimoRangeTenders, ActiveTenders);
        }
    }
}
