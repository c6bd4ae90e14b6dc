/*
 * Defines a workflow task that exports country codes from Sage 200 Online through the
 * date-filterable download base, using the base request parameters as they are.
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
    [Task("Export Country Codes", "Workflow")]
    [HelpLink("sage-200-online/export-country-codes.html")]
    public class DownloadCountryCodes : BaseDateFilterableDownloadTask<CountryCode>
    {
        public DownloadCountryCodes() : base("country_codes") { Name = "Export Country Codes"; }

        #region Interface

        protected override IEnumerable<CountryCode> GetRecords(ODataParameters parameters)
        {
            // Queries the country_codes resource with the given parameters untouched; no related
            // records are requested by this task.
            return Client.Get<CountryCode>("country_codes", parameters);
        }

        #endregion
    }
}
