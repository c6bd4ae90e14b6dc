/*
 * Creates job invoices through the API with one PUT per record, sent to the invoice path of the
 * record's job. PreValidateRecord requires eight fields to be set. UploadRecord counts a success
 * in OutCount and logs the API message on a 4xx or 5xx status. Exceptions are rethrown to the
 * caller.
 */
using System;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json;
using Quaberia.Core.Attributes;
using Quaberia.Core.Objects;
using Quaberia.SAAS.Workbook.Objects;

namespace Quaberia.SAAS.Workbook.Tasks
{
    [Serializable]
    public class ImportInvoices : WorkbookImportBase<Invoice>
    {
        #region Constructor

        public ImportInvoices() : 
            base("ArrayOfInvoice", 
                "workbook_import_invoices_success.xml",
                "workbook_import_invoices_fail.xml")
        {
            Name = "Import Invoices";
        }

        #endregion Constructor

        /// <summary>
        /// Checks all eight fields rather than stopping at the first null, and returns false if any
        /// is missing. For example, a record lacking only Language fails.
        /// </summary>
        internal override bool PreValidateRecord(Invoice record)
        {
            bool valid = true;

            if (record.JobId == null)
                valid = false;
            if (record.Date == null)
                valid = false;
            if (record.InvoiceType == null)
                valid = false;
            if (record.CurrencyId == null)
                valid = false;
            if (record.Language == null)
                valid = false;
            if (record.SubInvoice == null)
                valid = false;
            if (record.DoNotCapitalize == null)
                valid = false;
            if (record.SubtractCreditNotes == null)
                valid = false;

            return valid;
        }

        internal override bool UploadRecord(Invoice record)
        {
            try
            {
                var serialised = JsonConvert.SerializeObject(record, Formatting.None, new JsonSerializerSettings() { NullValueHandling = NullValueHandling.Ignore });

                var content = new StringContent(serialised, Encoding.UTF8, "application/json");

                // JobId forms the path segment, and PreValidateRecord rejects records where it is
                // null.
                var response = WorkbookConnection.WorkbookApiHelper.Request(
                    path: $"/api/job/{record.JobId}/invoice",
                    method: "PUT", 
                    companyId: WorkbookConnection.id, 
                    patchId: WorkbookConnection.pid, 
                    serialisedRsponse: out var serialisedResponse, 
                    payload: content, 
                    originalUrl: out string originalUrl);

                // The response is parsed before the status check on every outcome, but its message
                // is used only on the 4xx/5xx branch.
                var responseDeserialised = WorkbookConnection.WorkbookApiHelper.DeserialiseAPIResponse(response);

                if (response.IsSuccessStatusCode)
                {
                    OutCount++;

                    return true;
                }
                else if ((int)response.StatusCode >= 400)
                {
                    // Print the error to the log
                    LogError(record, responseDeserialised.ResponseStatus.Message, "Error");

                    return false;
                }
            }
            catch (ConnectionException)
            {
                // NOTE - Instruct Quaberia to reconnect if the connection to the integration target is broken.
                throw;
            }
            catch (Exception)
            {
                throw;
            }

            // Reached for a non-success status below 400, which returns false with no log entry.
            return false;
        }
    }
}
