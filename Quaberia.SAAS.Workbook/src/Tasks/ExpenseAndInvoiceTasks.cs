/*
 * Holds two Workbook export tasks and one import task. The exports plug into WorkbookExportBase.
 * It requests the list from GetWorkbookEndpoint and keeps records updated after ModifiedDate. It
 * then passes the kept list to GetSubClasses for per-record lookups and serialises that same list
 * to the output file, so anything GetSubClasses attaches ends up in the file. FinaliseInvoices
 * plugs into WorkbookImportBase, which reads invoices from the input file and calls
 * PreValidateRecord then UploadRecord on each, sorting them into success and fail files. Every
 * request goes through the connection's WorkbookApiHelper with the session id and pid the
 * connection holds.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Net.Http;
using System.Text;
using Quaberia.Common.Serialization;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.SAAS.Workbook.Interfaces;
using Quaberia.SAAS.Workbook.Objects;

using Newtonsoft.Json;
using System.Xml.Serialization;

namespace Quaberia.SAAS.Workbook.Tasks
{
    [Task("Export Expenses", "Workflow")]
    [Serializable]
    public class ExportExpenses : WorkbookExportBase<Expense>
    {
        #region Properties
        /// <summary>
        /// The numeric value of this enum becomes the StatusId query filter, so Workbook returns
        /// only expenses in this state. The date filter is applied afterwards by the base export.
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Status Code")]
        [Description("Status to export from Workbook")]
        public ExpenseStatusEnum StatusCode { get; set; } = ExpenseStatusEnum.Approved;
        #endregion Properties

        #region Constructors

        /// <summary>
        /// The base constructor sets the default output file name for the exported expenses.
        /// </summary>
        public ExportExpenses()
            : base("workbook_export_expenses.xml")
        {
            Name = "Export Expenses";
        }

        /// <summary>
        /// Adds employee creditor and currency details to each kept expense, with one GET per
        /// lookup. A failed or empty lookup is only logged and leaves that property unset, and the
        /// loop moves on. Cancellation stops the loop before the next expense, and the remaining
        /// expenses are still written by the base export without these details.
        /// </summary>
        protected override void GetSubClasses(List<Expense> records)
        {
            foreach (Expense expense in records)
            {
                // Get EmployeeCreditor in order to better populate the Expense object.
                if (Progress.Cancelled)
                    break;
                // The ResourceId goes into the path. The session values handed back through the
                // out parameters are discarded, because every call reuses the connection's id and
                // pid.
                using (HttpResponseMessage getEmployeeCreditorResponse = WorkbookConnection.WorkbookApiHelper.Request(string.Format("api/personalexpense/ExpenseEntry/EmployeeCreditors/{0}", expense.ResourceId), "GET", WorkbookConnection.id, WorkbookConnection.pid, out _, out _))
                {
                    // The body is read before the status check because an empty body counts as a
                    // failure too, not only a non-success status.
                    string getEmployeeCreditorResponseContent = getEmployeeCreditorResponse.Content.ReadAsStringAsync().Result;
                    if (getEmployeeCreditorResponse.IsSuccessStatusCode && !String.IsNullOrEmpty(getEmployeeCreditorResponseContent))
                    {
                        expense.EmployeeCreditors = JsonConvert.DeserializeObject<EmployeeCreditor[]>(getEmployeeCreditorResponseContent);
                    }
                    else
                    {
                        Log.Error(string.Format("Unsucessful request to get employee creditor information with employee ID {0}", expense.ResourceId));
                    }
                }

                // Get Currency in order to better populate the Expense object.
                if (expense.CurrencyId != null)
                {
                    // Only reached when the expense carries a CurrencyId; without one, the
                    // currency lookup is skipped and only an error is logged.
                    using (HttpResponseMessage getCurrencyResponse = WorkbookConnection.WorkbookApiHelper.Request(string.Format("api/core/currency/{0}", expense.CurrencyId), "GET", WorkbookConnection.id, WorkbookConnection.pid, out _, out _))
                    {
                        string getCurrencyResponseContent = getCurrencyResponse.Content.ReadAsStringAsync().Result;
                        if (getCurrencyResponse.IsSuccessStatusCode && !String.IsNullOrEmpty(getCurrencyResponseContent))
                        {
                            expense.Currency = JsonConvert.DeserializeObject<Currency>(getCurrencyResponseContent);
                        }
                        else
                        {
                            Log.Error(string.Format("Unsucessful request to get currency information from Workbook {0}.", expense.CurrencyId));
                        }
                    }
                }
                else
                    Log.Error("Unsucessful request to get currency information from Workbook as we did not have a Workbook Currency Id.");
            }
        }

        #endregion Constructors
        protected override string GetWorkbookEndpoint()
        {
            // Workbook filters by status on its side; the leading slash makes the path resolve
            // from the root of the connection's base address.
            return $"/api/personalexpense/expenseentries?StatusId={(int)StatusCode}";
        }
    }

    #region Tasks

    /// <summary>
    /// Exports invoices in the chosen status and fills in their lines, debtor, delivery debtor, and
    /// per-line activity and department data.
    /// </summary>
    [Task("Export Invoices", "Workflow")]
    [Serializable]
    public class ExportInvoices : WorkbookExportBase<Invoice>
    {
        #region Properties
        // Dropdown to select which status it should export
        [Category("Export Settings")]
        [DisplayName("Status Code")]
        [Description("Status to export from Workbook")]
        public InvoiceStatusEnum StatusCode { get; set; } = InvoiceStatusEnum.Finalized;

        #endregion Properties

        #region Constructors

        public ExportInvoices()
            : base("workbook_export_invoices.xml")
        {
            Name = "Export Invoices";
        }


        /// <summary>
        /// For each invoice this makes three calls (lines, debtor, delivery debtor) plus two per
        /// line (activity, department references). So 2 invoices with 3 lines each cost 2 × (3 + 2
        /// × 3) = 18 requests. Each body is deserialised straight onto the invoice or line, so it
        /// serialises inside the invoice in the output file.
        /// </summary>
        protected override void GetSubClasses(List<Invoice> records)
        {
            // Total count, used only as the divisor for progress. With zero records the loop body
            // never runs, so no division by zero is reached.
            int index = records.Count;
            int current = 0;
            foreach (Invoice invoice in records)
            {
                // Check if the task has been cancelled in Quaberia
                if (Progress.Cancelled)
                    break;

                string endpoint = $"/api/invoice/{invoice.Id}/lines";
                // Get InvoiceItems and assign to Invoice object
                using (HttpResponseMessage response = WorkbookConnection.WorkbookApiHelper.Request(endpoint, method: "GET", id: WorkbookConnection.id, pid: WorkbookConnection.pid, ssid: out _, sspid: out _))
                {
                    // A null body result leaves InvoiceItems null, which the debug line counts
                    // as no items.
                    var content = response.Content.ReadAsStringAsync().Result;
                    invoice.InvoiceItems = JsonConvert.DeserializeObject<InvoiceItem[]>(content);
                    Log.Debug(string.Format("Exported {0} invoice items for invoice {1} from {2}", invoice.InvoiceItems?.Length ?? 0, invoice.Id, endpoint), LogLevelEnum.Task);
                }

                //Get debtor information and assign to invoice object
                using (HttpResponseMessage debtorResponse = WorkbookConnection.WorkbookApiHelper.Request($"api/finance/debtor/{invoice.DebtorId}", method: "GET", id: WorkbookConnection.id, pid: WorkbookConnection.pid, ssid: out _, sspid: out _))
                {
                    var debtorContent = debtorResponse.Content.ReadAsStringAsync().Result;
                    invoice.Debtor = JsonConvert.DeserializeObject<Debtor>(debtorContent);
                    Log.Debug(string.Format("Exported {0} debtor for invoice {1} from {2}", invoice.Debtor.Id, invoice.Id, endpoint), LogLevelEnum.Task);
                }

                // Get delivery debtor information and assign to invoice object
                endpoint = $"api/finance/debtor/{invoice.DeliveryArpAccId}";
                // The delivery account is fetched from the same debtor endpoint, keyed by
                // DeliveryArpAccId instead of DebtorId.
                using (HttpResponseMessage debtorResponse = WorkbookConnection.WorkbookApiHelper.Request(endpoint, method: "GET", id: WorkbookConnection.id, pid: WorkbookConnection.pid, ssid: out _, sspid: out _))
                {
                    var debtorContent = debtorResponse.Content.ReadAsStringAsync().Result;
                    invoice.DeliveryDebtor = JsonConvert.DeserializeObject<Debtor>(debtorContent);
                    Log.Debug(string.Format("Exported {0} delivery debtor for invoice {1} from {2}", invoice.DeliveryDebtor.Id, invoice.Id, endpoint), LogLevelEnum.Task);
                }

                // Get activity information for for invoice items
                if (invoice.InvoiceItems != null)
                {
                    // Each line gets its activity and its department references by two separate
                    // calls, and both are stored on the line object.
                    foreach (InvoiceItem item in invoice.InvoiceItems)
                    {
                        endpoint = $"api/core/activity/{item.ActivityId}";
                        using (HttpResponseMessage debtorResponse = WorkbookConnection.WorkbookApiHelper.Request(endpoint, method: "GET", id: WorkbookConnection.id, pid: WorkbookConnection.pid, ssid: out _, sspid: out _))
                        {
                            var debtorContent = debtorResponse.Content.ReadAsStringAsync().Result;
                            item.Activity = JsonConvert.DeserializeObject<Activity>(debtorContent);
                            Log.Debug(string.Format("Exported {0} activity for item {1}", item.ActivityId, item.Id), LogLevelEnum.Task);
                        }
                        // Department data comes from an integration endpoint keyed by the invoice
                        // id in the path and the line id in the query.
                        endpoint = $"api/integration/sage50/invoice/{invoice.Id}/line/externalreference?LineId={item.Id}";
                        using (HttpResponseMessage debtorResponse = WorkbookConnection.WorkbookApiHelper.Request(endpoint, method: "GET", id: WorkbookConnection.id, pid: WorkbookConnection.pid, ssid: out _, sspid: out _))
                        {
                            var debtorContent = debtorResponse.Content.ReadAsStringAsync().Result;
                            item.Departments = JsonConvert.DeserializeObject<List<Department>>(debtorContent);
                            Log.Debug(string.Format("Exported {0} departments for item {1}", item.Departments.Count, item.Id), LogLevelEnum.Task);
                        }
                    }

                    // Progress uses the count before incrementing, so with 4 invoices the updates
                    // are 0, 25, 50 and 75. It is reached only for invoices whose lines came back
                    // non-null.
                    Progress.Update((int)(((float)current++ / (float)index) * 100));

                }
            }
        }
        #endregion Constructors
        protected override string GetWorkbookEndpoint()
        {
            // The numeric value of the invoice status enum becomes the Status query filter.
            return $"/api/job/invoices?Status={(int)StatusCode}";
        }
    }


    /// <summary>
    /// Posts each invoice from the input file to Workbook's finalize endpoint and, when
    /// AutoMarkAsPaid is set, follows with a payment-status change.
    /// </summary>
    [Serializable]
    public class FinaliseInvoices : WorkbookImportBase<Invoice>
    {
        [Category("Export Settings")]
        [DisplayName("Auto Mark as Paid")]
        [Description("Automatically mark the invoice as 'Paid' in Workbook")]
        public bool AutoMarkAsPaid { get; set; } = false;

        #region Constructors

        public FinaliseInvoices()
            : base("ArrayOfInvoice", "workbook_import_finalised_invoices_success.xml", "workbook_import_finalised_invoices_fail.xml")
        {
            Name = "Finalise Invoices";
        }


        #endregion Constructors

        #region Methods

        /// <summary>
        /// Only a missing Id rejects a record, since the Id is needed to build the finalize path. A
        /// rejected record goes to the fail file without any request.
        /// </summary>
        internal override bool PreValidateRecord(Invoice record)
        {
            bool result = true;

            if (record.Id == null)
                result = false;

            return result;
        }

        /// <summary>
        /// Returns true only when finalizing succeeds and, if AutoMarkAsPaid is set, the
        /// payment-status change succeeds as well. Any other outcome returns false, and the import
        /// writes the record to the fail file. Exceptions propagate to the import loop, which logs
        /// them and also fails the record.
        /// </summary>
        internal override bool UploadRecord(Invoice record)
        {
            try
            {
                string endPoint = $"/api/job/invoice/{record.Id}/finalize";

                string ssid, sspid;
                // Null properties are left out of the JSON, so unset fields are not sent to
                // Workbook.
                var content = JsonConvert.SerializeObject(record, Formatting.None
                    , new JsonSerializerSettings
                    {
                        NullValueHandling = NullValueHandling.Ignore
                    });

                StringContent httpContent = new StringContent(
                    content
                    , Encoding.UTF8
                    , "application/json");

                // Request to finalize and check if the invoice has been published
                var response = WorkbookConnection.WorkbookApiHelper.Request(endPoint, "POST", WorkbookConnection.id, WorkbookConnection.pid, out ssid, out sspid, httpContent);
                // The reply body is parsed before the status is checked, so its error message is
                // ready for the failure branch.
                ApiResponse apiResponse = WorkbookConnection.WorkbookApiHelper.DeserialiseAPIResponse(response);
                if (response.IsSuccessStatusCode)
                {
                    // If the mark as paid checkbox is checked, then process the invoice to be marked as paid
                    // Else just complete the task as the invoices have transferred successfully
                    if (AutoMarkAsPaid)
                    {
                        endPoint = $"/api/job/invoice/{record.Id}/change/paymentstatus";
                        // The payment-status call sends the same JSON as the finalize call,
                        // wrapped in a new StringContent.
                        var httpContent2 = new StringContent(
                                    content
                                    , Encoding.UTF8
                                    , "application/json");
                        var response2 = WorkbookConnection.WorkbookApiHelper.Request(endPoint, "POST", WorkbookConnection.id, WorkbookConnection.pid, out ssid, out sspid, httpContent2);
                        if (response2.IsSuccessStatusCode)
                        {
                            Log.Debug(string.Format("Invoice {0} marked as 'Paid'.", record.Id), LogLevelEnum.Task);
                            return true;
                        }
                        else
                        {
                            Log.Debug(string.Format("Invoice {0} failed to be marked as 'Paid'.", record.Id), LogLevelEnum.Task);
                            return false;
                        }
                    }
                    else
                        return true;
                }
                else if ((int)response.StatusCode >= 400)
                {
                    // Only 4xx and 5xx statuses log Workbook's message; any other non-success code
                    // fails the record without a log entry.
                    LogError(record, apiResponse.ResponseStatus.Message, "Error");
                    return false;
                }
                else
                {
                    return false;
                }
            }
            catch (ConnectionException)
            {
                // Rethrown so the import loop logs the error and writes the record to the fail
                // file.
                throw;
            }
            catch (System.Exception)
            {
                throw;
            }
        }
        #endregion Methods

    }
    #endregion Tasks
}
