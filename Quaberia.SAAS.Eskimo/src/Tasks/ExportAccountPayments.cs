/*
 * Fetches account payments for a date window, optionally in several smaller requests. After an
 * open-ended run it moves DateFrom forward so the next run continues where this one stopped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaberia.Core.Attributes;
using Quaberia.SAAS.Eskimo.Api.Clients;
using Quaberia.SAAS.Eskimo.Objects;

namespace Quaberia.SAAS.Eskimo.Tasks
{
    [Task("Export Account Payments", "Workflow")]
    [Serializable]
    public class ExportAccountPayments : EskimoBasePaymentExportTask<AccountPayments>
    {

        /// <inheritdoc />
        public ExportAccountPayments() : base("account_payments")
        {
            Name = "Export Account Payments";
        }

        /// <inheritdoc />
        protected override List<AccountPayments> Export()
        {
            var returnValue = new List<AccountPayments>();
            var client = new EskimoSearchAccountPaymentsClient(EskimoConnection.Token.AccessToken, DebugLoggingEnabled);
            // An unset DateTo means "up to now", and it also marks the run as open-ended for the
            // DateFrom advance below.
            DateTime dateTo = DateTo.HasValue ? DateTo.Value : DateTime.Now;

            if (MaxHoursBetweenApiRequest != null)
            {
                var datesToFilter = GetDateFilters(DateFrom, dateTo, MaxHoursBetweenApiRequest.Value);
                if (datesToFilter != null && datesToFilter.Count > 0)
                {
                    DateTime dateFrom = datesToFilter[0];
                    // Each pair of neighbouring boundaries is one request; 00:00 to 10:00 with 4
                    // hours gives the windows 00:00 to 04:00, 04:00:01 to 08:00 and 08:00:01 to
                    // 10:00.
                    for (int i = 1; i < datesToFilter.Count; i++)
                    {
                        DateTime dateTill = datesToFilter[i];
                        _log.Debug($"Exporting account payments between {dateFrom} and {dateTill}");
                        returnValue.AddRange(client.GetAccountPaymentsWithHttpInfo(dateFrom, dateTill).Data);

                        dateFrom = dateTill.AddSeconds(1); //Start the next range a second later to avoid duplicates
                    }
                }
            }
            else
            {
                returnValue.AddRange(client.GetAccountPaymentsWithHttpInfo(DateFrom, dateTo).Data);
            }

            // Only open-ended runs advance: DateFrom becomes one second after the latest
            // PaymentDate returned, and it stays unchanged when nothing was returned. A fixed
            // DateTo leaves the window as configured.
            if (!DateTo.HasValue)
            {
                // Advance the next date considered
                var lastDatePlaced = returnValue.OrderByDescending(t => t.PaymentDate).FirstOrDefault();
                if (lastDatePlaced != null)
                {
                    DateFrom = lastDatePlaced.PaymentDate.Value.AddSeconds(1); //Set start date to a second later than last export date
                }
            }

            return returnValue;
        }
    }
}
