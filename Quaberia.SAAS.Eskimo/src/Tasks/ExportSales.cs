/*
 * Fetches sales for the configured store, optionally narrowed to a receipt or till, over a date
 * window that can be split into smaller requests. After an open-ended run it moves FromDate
 * forward.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaberia.Core.Attributes;
using Quaberia.SAAS.Eskimo.Api;
using Quaberia.SAAS.Eskimo.Api.Clients;
using Quaberia.SAAS.Eskimo.Objects;

namespace Quaberia.SAAS.Eskimo.Tasks
{
    [Task("Export Sales", "Workflow")]
    [Serializable]
    public class ExportSales : EskimoBaseSaleExportTask<Sale>
    {
        /// <inheritdoc />
        public ExportSales() : base("sales")
        {
            Name = "Export Sales";
        }

        /// <inheritdoc />
        protected override List<Sale> Export()
        {
            var returnValue = new List<Sale>();
            var client = new EskimoSalesClient(EskimoConnection.Token.AccessToken, DebugLoggingEnabled);
            // An unset ToDate means "up to now" and marks the run as open-ended.
            DateTime dateTo = ToDate.HasValue ? ToDate.Value : DateTime.Now;

            if (MaxHoursBetweenApiRequest != null)
            {
                var datesToFilter = GetDateFilters(FromDate, dateTo, MaxHoursBetweenApiRequest.Value);
                if (datesToFilter != null && datesToFilter.Count > 0)
                {
                    DateTime dateFrom = datesToFilter[0];
                    // Each window is one request carrying the same store, receipt, till and
                    // product-detail settings; 00:00 to 05:00 with 2 hours gives 00:00 to 02:00,
                    // 02:00:01 to 04:00 and 04:00:01 to 05:00.
                    for (int i = 1; i < datesToFilter.Count; i++)
                    {
                        DateTime dateTill = datesToFilter[i];
                        _log.Debug($"Exporting sales between {dateFrom} and {dateTill}");
                        returnValue.AddRange(client.GetSalesWithHttpInfo(
                            dateFrom,
                            dateTill,
                            IncludeProductDetails,
                            StoreNumber,
                            ReceiptNumber,
                            TillNumber).Data);

                        dateFrom = dateTill.AddSeconds(1); //Start the next range a second later to avoid duplicates
                    }
                }
            }
            else
            {
                // Without a maximum, the whole window goes out as a single request.
                returnValue.AddRange(client.GetSalesWithHttpInfo(
                    FromDate,
                    dateTo,
                    IncludeProductDetails,
                    StoreNumber,
                    ReceiptNumber,
                    TillNumber).Data);
            }

            // For open-ended runs, FromDate becomes one second after the latest DatePlaced
            // returned, so the next run does not fetch that sale again; an empty result leaves
            // FromDate unchanged.
            if (!ToDate.HasValue)
            {
                // Advance the next date considered
                var lastDatePlaced = returnValue.OrderByDescending(t => t.DatePlaced).FirstOrDefault();
                if (lastDatePlaced != null)
                {
                    FromDate = lastDatePlaced.DatePlaced.Value.AddSeconds(1); //Set start date to a second later than last export date
                }
            }

            return returnValue;
        }
    }
}
