/*
 * Fetches invoice payments for a date window, optionally filtered by customer and invoice and
 * optionally split into smaller requests. After an open-ended run it moves DateFrom forward.
 */
using Quaberia.Core.Attributes;
using Quaberia.SAAS.Eskimo.Api.Clients;
using Quaberia.SAAS.Eskimo.Objects;
using System.Collections.Generic;
using System;
using System.Linq;

namespace Quaberia.SAAS.Eskimo.Tasks
{
    [Task("Export Invoice Payments", "Workflow")]
    [Serializable]
    public class ExportInvoicePayments : EskimoBasePaymentExportTask<InvoicePayment>
    {

        /// <summary>
        /// Optional customer filter; an empty value is treated like null and sent as null.
        /// </summary>
        public string CustomerID { get; set; }

        /// <summary>
        /// Optional invoice filter, passed to every request unchanged, null included.
        /// </summary>
        public int? InvoiceID { get; set; }

        /// <inheritdoc />
        public ExportInvoicePayments() : base("invoice_payments")
        {
            Name = "Export Invoice Payments";
            CustomerID = null;
            InvoiceID = null;
        }

        /// <inheritdoc />
        protected override List<InvoicePayment> Export()
        {
            var returnValue = new List<InvoicePayment>();
            var client = new EskimoSearchInvoicePaymentsClient(EskimoConnection.Token.AccessToken, DebugLoggingEnabled);

            //  (use an empty string or null to return results for all customers)
            string customerID = !string.IsNullOrEmpty(CustomerID) ? CustomerID: null;
            int? invoiceID = InvoiceID ?? null;
            // An unset DateTo means "up to now" and makes the run open-ended for the DateFrom
            // advance below.
            DateTime dateTo = DateTo.HasValue ? DateTo.Value : DateTime.Now;

            if (MaxHoursBetweenApiRequest != null)
            {
                var datesToFilter = GetDateFilters(DateFrom, dateTo, MaxHoursBetweenApiRequest.Value);
                if (datesToFilter != null && datesToFilter.Count > 0)
                {
                    DateTime dateFrom = datesToFilter[0];
                    // Consecutive boundaries form the windows, each sent with the same customer
                    // and invoice filters. For 06:00 to 20:00 with 6 hours the windows are 06:00
                    // to 12:00, 12:00:01 to 18:00 and 18:00:01 to 20:00.
                    for (int i = 1; i < datesToFilter.Count; i++)
                    {
                        DateTime dateTill = datesToFilter[i];
                        _log.Debug($"Exporting invoice payments between {dateFrom} and {dateTill}");
                        returnValue.AddRange(client.GetInvoicePaymentsWithHttpInfo(customerID, dateFrom, dateTill, invoiceID).Data);

                        dateFrom = dateTill.AddSeconds(1); //Start the next range a second later to avoid duplicates
                    }
                }
            }
            else
            {
                returnValue.AddRange(client.GetInvoicePaymentsWithHttpInfo(customerID, DateFrom, dateTo, invoiceID).Data);
            }

            // With DateTo unset, the next run starts one second after the latest PaymentDate
            // returned; with no results, DateFrom is left as it was.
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
