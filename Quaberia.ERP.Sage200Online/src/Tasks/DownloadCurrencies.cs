/*
 * Defines a workflow task that exports currencies from Sage 200 Online on the date-filterable
 * download base. It extends the base request parameters with an expansion of each currency's ISO
 * code record, then reads the currencies resource with the parameters it receives.
 */
using System.Collections.Generic;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.ERP.Sage200Online.ApiClient;
using Quaberia.ERP.Sage200Online.Objects;

namespace Quaberia.ERP.Sage200Online.Tasks
{
    [Task("Export Currencies", "Workflow")]
    [HelpLink("sage-200-online/export-currencies.html")]
    public class DownloadCurrencies : BaseDateFilterableDownloadTask<Currency>
    {
        public DownloadCurrencies() : base("currencies") { Name = "Export Currencies"; }

        #region Interface

        protected override ODataParameters GetRequestParameters()
        {
            var parameters = base.GetRequestParameters();
            // A fresh list replaces any expansion chosen by the base, so the linked ISO code
            // record is the only expansion requested.
            parameters.Expand = new List<string>() { "currency_iso_code" };
            return parameters;
        }

        protected override IEnumerable<Currency> GetRecords(ODataParameters parameters)
        {
            // Returns the client's result for the currencies resource directly, without further
            // filtering.
            return Client.Get<Currency>("currencies", parameters);
        }

        #endregion
    }
}
