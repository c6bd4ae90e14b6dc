/*
 * Imports vendor invoices through the remote finance API, one record per UploadRecord call. Each
 * upload runs in up to four ordered phases: create the header, patch the first detail the server
 * returns so it matches the record's first line, add the remaining lines with one PUT each, then
 * re-read all details and patch each one's account and VAT ids from the record line at the same
 * position. The Id returned for the header ties the phases together. Line failures are logged
 * through LogError and make the result false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json;
using Quaberia.Core.Attributes;
using Quaberia.Core.Objects;
using Quaberia.SAAS.Workbook.Objects;

namespace Quaberia.SAAS.Workbook.Tasks
{
    [Serializable]
    [Task("Import Invoices", "Workflow")]
    public class ImportCreditorInvoices : WorkbookImportBase<CreditorInvoice>
    {
        #region Constructor

        /// <summary>
        /// Passes the collection name and the success and failure XML file names to the base; both
        /// file names and the task Name are the same as in ImportInvoices.
        /// </summary>
        public ImportCreditorInvoices() : 
            base("ArrayOfCreditorInvoices", 
                 "workbook_import_invoices_success.xml",
                 "workbook_import_invoices_fail.xml")
        {
            Name = "Import Invoices";
        }

        #endregion Constructor

        /// <summary>
        /// Accepts every record without checking any field, so an empty line list only surfaces
        /// inside UploadRecord.
        /// </summary>
        internal override bool PreValidateRecord(CreditorInvoice record)
        {
            bool valid = true;

            return valid;
        }

        /// <summary>
        /// Returns true only when the header is created and every line step succeeds. Every
        /// exception from the requests or JSON handling reaches the caller, because both catch
        /// blocks rethrow it.
        /// </summary>
        internal override bool UploadRecord(CreditorInvoice record)
        {
            try
            {
                // Null members are left out of the body; the line list is included whenever it is
                // non-null.
                var serialised = JsonConvert.SerializeObject(record, Formatting.None, new JsonSerializerSettings() { NullValueHandling = NullValueHandling.Ignore });

                var content = new StringContent(serialised, Encoding.UTF8, "application/json");

                using (var response = WorkbookConnection.WorkbookApiHelper.Request(
                    path: $"/api/finance/vendorinvoice",
                    method: "PUT", 
                    companyId: WorkbookConnection.id, 
                    patchId: WorkbookConnection.pid, 
                    serialisedRsponse: out var serialisedResponse, 
                    payload: content, 
                    originalUrl: out string originalUrl))
                {
                    // This is read before the status is checked. Its Id is used only on the
                    // success path, where it builds the detail and line paths.
                    var responseCreditorInvoice = JsonConvert.DeserializeObject<CreditorInvoice>(response.Content.ReadAsStringAsync().Result);

                    if (response.IsSuccessStatusCode)
                    {
                        // Counted as soon as the header is created; later line failures are logged
                        // and make the result false, but do not undo this count.
                        OutCount++;

                        bool linesFailed = false;

                        // Fetches the details the server holds for the new voucher; the first one
                        // is taken as the stored form of the record's first line.
                        using (var responseGetEntryLines = WorkbookConnection.WorkbookApiHelper.Request(
                            path: $"/api/finance/voucher/{responseCreditorInvoice.Id}/details",
                            method: "GET",
                            companyId: WorkbookConnection.id, 
                            patchId: WorkbookConnection.pid, 
                            serialisedRsponse: out var serialisedResponseGetEntryLines, 
                            payload: null, 
                            originalUrl: out string originalUrlGetEntryLines))
                        {
                            var responseGetEntryLinesContent = JsonConvert.DeserializeObject<List<CreditorInvoiceLine>>(responseGetEntryLines.Content.ReadAsStringAsync().Result);

                            // First() throws InvalidOperationException when the record has no
                            // lines or the detail list is empty. That exception leaves
                            // UploadRecord after the header exists and OutCount has been raised.
                            var firstLine = record.CreditorInvoiceLines.First();

                            // This mutates the record's own line, giving it the server Id. The
                            // seven amounts nulled below then drop out of the PATCH body.
                            // OriginalCurrencyNetAmount, SaleCurrencyAmount, Comment and the id
                            // fields still go out when set.
                            firstLine.Id = responseGetEntryLinesContent.First().Id;
                            firstLine.OrigninalNetAmount = null;
                            firstLine.VATRate = null;
                            firstLine.NetCurrencyAmount = null;
                            firstLine.NetAmount = null;
                            firstLine.VATCurrencyAmount = null;
                            firstLine.VATAmount = null;
                            firstLine.SaleAmount = null;

                            var nullifyExtraVars = new PatchRequest<CreditorInvoiceLine>(firstLine);

                            var serialisedBatch = JsonConvert.SerializeObject(nullifyExtraVars, Formatting.None, new JsonSerializerSettings() { NullValueHandling = NullValueHandling.Ignore });

                            var batchContent = new StringContent(serialisedBatch, Encoding.UTF8, "application/json");

                            using (var updateFirstLine = WorkbookConnection.WorkbookApiHelper.Request(
                                path: $"/api/finance/voucher/detail",
                                method: "PATCH",
                                companyId: WorkbookConnection.id, 
                                patchId: WorkbookConnection.pid, 
                                serialisedRsponse: out var serialisedResponseBatchCreditorInvoiceLine, 
                                payload: batchContent, 
                                originalUrl: out string originalUrlBatchCreditorInvoiceLine))
                            {
                                // A failed first-line update only sets linesFailed, and the
                                // remaining lines are still added.
                                if (updateFirstLine.IsSuccessStatusCode)
                                {
                                    Log.Debug($"Updated Workbook Creditor Invoice's first item ({firstLine.Comment}).", LogLevelEnum.Task);
                                }
                                else
                                {
                                    var updateFirstLineDeserialised = WorkbookConnection.WorkbookApiHelper.DeserialiseAPIResponse(updateFirstLine);

                                    LogError(record, updateFirstLineDeserialised.ResponseStatus.Message, "Error");

                                    linesFailed = true;
                                }
                            }
                        }

                        // The loop starts at index 1 because index 0 was handled by the PATCH
                        // above; with a single line it never runs. Each line is serialised whole,
                        // with nulls ignored.
                        for (int i = 1; i < record.CreditorInvoiceLines.Count; i++)
                        {
                            var newEntryLineContent = new StringContent(JsonConvert.SerializeObject(record.CreditorInvoiceLines[i], Formatting.None, new JsonSerializerSettings() { NullValueHandling = NullValueHandling.Ignore }), Encoding.UTF8, "application/json");

                            using (var responseMessage2 = WorkbookConnection.WorkbookApiHelper.Request(
                                path: $"/api/finance/creditorinvoice/{responseCreditorInvoice.Id}/line",
                                method: "PUT", 
                                companyId: WorkbookConnection.id, 
                                patchId: WorkbookConnection.pid, 
                                serialisedRsponse: out var serialisedResponse2, 
                                payload: newEntryLineContent, 
                                originalUrl: out string originalUrl2))
                            {
                                if (responseMessage2.IsSuccessStatusCode)
                                {
                                    Log.Debug($"Added item ({record.CreditorInvoiceLines[i].Comment}) to Workbook Creditor Invoice.", LogLevelEnum.Task);
                                }
                                else
                                {
                                    var responseDeserialised3 = WorkbookConnection.WorkbookApiHelper.DeserialiseAPIResponse(responseMessage2);

                                    LogError(record, responseDeserialised3.ResponseStatus.Message, "Error");

                                    // Unlike the patch failures, a failed add returns at once, so
                                    // later lines are never sent and the final account and VAT
                                    // pass is skipped. For example, with three lines, a failure at
                                    // index 1 leaves index 2 unsent.
                                    return false;
                                }
                            }
                        }

                        // The details are re-read after all adds so the Ids of the newly created
                        // lines are known; this must come after the add loop.
                        using (var responseGetEntryLines2 = WorkbookConnection.WorkbookApiHelper.Request(
                            path: $"/api/finance/voucher/{responseCreditorInvoice.Id}/details",
                            method: "GET",
                            companyId: WorkbookConnection.id, 
                            patchId: WorkbookConnection.pid, 
                            serialisedRsponse: out var serialisedResponseGetEntryLines2, 
                            payload: null, 
                            originalUrl: out string originalUrlGetEntryLines2))
                        {
                            var responseGetEntryLinesContent2 = JsonConvert.DeserializeObject<List<CreditorInvoiceLine>>(responseGetEntryLines2.Content.ReadAsStringAsync().Result);

                            // Details are paired with record lines by position, which requires the
                            // server to list them in the same order and at least as many. A
                            // shorter list throws ArgumentOutOfRangeException, which is rethrown
                            // to the caller.
                            for (int i = 0; i < record.CreditorInvoiceLines.Count; i++)
                            {
                                var nullifyExtraVars2 = new PatchRequest<CreditorInvoiceLine>(new CreditorInvoiceLine
                                {
                                    Id = responseGetEntryLinesContent2[i].Id,
                                    AccountId = record.CreditorInvoiceLines[i].AccountId,
                                    ActivityVATId = record.CreditorInvoiceLines[i].ActivityVATId,
                                    CreditorVATId = record.CreditorInvoiceLines[i].CreditorVATId,
                                });

                                var serialisedBatch2 = JsonConvert.SerializeObject(nullifyExtraVars2, Formatting.None, new JsonSerializerSettings() { NullValueHandling = NullValueHandling.Ignore });

                                var batchContent2 = new StringContent(serialisedBatch2, Encoding.UTF8, "application/json");

                                using (var updateNewLines = WorkbookConnection.WorkbookApiHelper.Request(
                                    path: $"/api/finance/voucher/detail",
                                    method: "PATCH",
                                    companyId: WorkbookConnection.id, 
                                    patchId: WorkbookConnection.pid, 
                                    serialisedRsponse: out var serialisedResponseBatchCreditorInvoiceLine2, 
                                    payload: batchContent2, 
                                    originalUrl: out string originalUrlBatchCreditorInvoiceLine2))
                                {
                                    if (updateNewLines.IsSuccessStatusCode)
                                    {
                                        Log.Debug($"Updated Workbook Creditor Invoice item ({responseGetEntryLinesContent2[i].Comment}) tax.", LogLevelEnum.Task);
                                    }
                                    else
                                    {
                                        var obj = WorkbookConnection.WorkbookApiHelper.DeserialiseAPIResponse(updateNewLines);

                                        LogError(record, obj.ResponseStatus.Message, "Error");

                                        // Failures here are logged and the loop continues, so
                                        // every line gets one attempt.
                                        linesFailed = true;
                                    }
                                }
                            }
                        }

                        // Returns false if any line account or tax update failed.
                        return !linesFailed;
                    }
                    else if ((int)response.StatusCode >= 400)
                    {
                        // This branch handles 4xx and 5xx statuses. The error body is parsed
                        // through DeserialiseAPIResponse, and OutCount is not raised.
                        var deserialised = WorkbookConnection.WorkbookApiHelper.DeserialiseAPIResponse(response);

                        // Print the error to the log
                        LogError(record, deserialised.ResponseStatus.Message, "Error");

                        return false;
                    }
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

            // Reached only for a non-success status below 400, such as a redirect; it returns
            // false with no log entry.
            return false;
        }
    }
}
