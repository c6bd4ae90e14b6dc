/*
 * Marks invoices as paid through the API. For each record it first reads the invoice's current
 * PaymentStatusId, then posts a payment-status change only when that value is 40 or 50. A value of
 * 70 is logged as already paid and counts as success; any other value fails the record. Only Id is
 * checked before upload.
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
    [Task("Update Invoice Payment Status", "Workflow")]
    public class UpdateInvoicePaymentStatus : WorkbookImportBase<Invoice>
    {
        private int retryAmount = 0;

        #region Constructor

        public UpdateInvoicePaymentStatus() : 
            base("ArrayOfInvoice", 
                "workbook_update_invoice_payment_status_success.xml",
                "workbook_update_invoice_payment_status_fail.xml")
        {
            Name = "Update Invoice Payment Status";
        }

        #endregion Constructor

        /// <summary>
        /// Only Id is required; it appears in the path or query of both requests.
        /// </summary>
        internal override bool PreValidateRecord(Invoice record)
        {
            var valid = true;

            if (record.Id == null)
                valid = false;

            return valid;
        }

        internal override bool UploadRecord(Invoice record)
        {
            try
            {
                // The whole record, nulls ignored, is sent as the body of both the status read and
                // the change request.
                var serialised = JsonConvert.SerializeObject(record, Formatting.None, new JsonSerializerSettings() { NullValueHandling = NullValueHandling.Ignore });

                var content = new StringContent(serialised, Encoding.UTF8, "application/json");

                // The Id travels as a query string value here and as a path segment in the POST
                // below.
                var replyInvoice = WorkbookConnection.WorkbookApiHelper.Request(
                    path: $"api/json/reply/InvoicePaymentStatusRequest?Id={record.Id}",
                    method: "GET", 
                    companyId: WorkbookConnection.id, 
                    patchId: WorkbookConnection.pid, 
                    serialisedRsponse: out string replyResponse, 
                    payload: content, 
                    originalUrl: out string replyOriginalUrl);

                var replyContent = replyInvoice.Content.ReadAsStringAsync().Result;

                // Only PaymentStatusId from this reply decides which branch runs.
                var deserialized = JsonConvert.DeserializeObject<Invoice>(replyContent);

                // Values 40 and 50 are the only ones that lead to the POST. For example, a reply
                // of 50 posts the change, while 60 falls to the final else.
                if (deserialized.PaymentStatusId.Equals(40) || deserialized.PaymentStatusId.Equals(50))
                {
                    var response = WorkbookConnection.WorkbookApiHelper.Request(
                        path: $"/api/job/invoice/{record.Id}/change/paymentstatus",
                        method: "POST", 
                        companyId: WorkbookConnection.id, 
                        patchId: WorkbookConnection.pid, 
                        serialisedRsponse: out var serialisedResponse, 
                        payload: content, 
                        originalUrl: out string originalUrl);

                    if (response.IsSuccessStatusCode)
                    {
                        Log.Debug($"Invoice {record.Id} : marked as 'Paid'.", LogLevelEnum.Task);

                        OutCount++;

                        return true;
                    }
                    else if ((int)response.StatusCode >= 400)
                    {
                        // This branch logs through Log.Error and raises ErrorCount itself, whereas
                        // the import tasks call LogError.
                        Log.Error($"Invoice {record.Id} : failed to be marked as 'Paid'.");

                        ErrorCount++;

                        return false;
                    }
                }
                else if (deserialized.PaymentStatusId.Equals(70))
                {
                    // Returns true without a POST and without raising OutCount, so running again
                    // over a paid invoice sends no second change.
                    Log.Warning($"Invoice {record.Id} : already marked as 'paid'.");

                    return true;
                }
                else
                {
                    // No counter is raised here, unlike in the failed POST branch.
                    Log.Error($"Invoice {record.Id} : not ready to be marked as 'paid', finalise the invoice.");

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

            // Reached when the POST returns a non-success status below 400; nothing is logged or
            // counted.
            return false;
        }
    }
}
