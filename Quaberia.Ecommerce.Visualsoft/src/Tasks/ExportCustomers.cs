/*
 * Exports Visualsoft customers in one of three ways chosen by CustomerExportType. It can fetch all
 * customers modified since DateModified (paged), specific customers by ID, or customers matched by
 * account number, name or email using LookupValue. When ExportDetailed is set, the summary results
 * from the modified and search modes are replaced by fetching each customer individually by ID.
 * DateModified is written back after a run, so the next modified export starts from the latest
 * point seen. That point is either the API response time or the newest DATE_LAST_MODIFIED among
 * the individually fetched customers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.Visualsoft.Objects;

namespace Quaberia.Ecommerce.Visualsoft.Tasks
{
    [Task("Export Customers", "Workflow")]
    [HelpLink("https://docs.workflow.example/workflow/documentation/visualsoft/export-customers.html")]
    public class ExportCustomers : BaseVisualsoftExportTask<Customer>
    {
        [Category("Export Settings")]
        [DisplayName("Export Type")]
        [Description("Used to determine which records will be exported.")]
        public CustomerExportTypeEnum CustomerExportType { get; set; }

        [Category("Export Settings")]
        [DisplayName("Lookup Value")]
        [Description("The value to use when the export type is set to LookupById, LookupByAccountNumber, LookupByName or LookupByEmail.")]
        public QuaberiaObject LookupValue { get; set; }

        [Category("Export Settings")]
        [DisplayName("Date Modified")]
        [Description("The rolling date to export modified records since.")]
        public DateTime DateModified { get; set; }

        [Category("Export Settings")]
        [DisplayName("Export Detailed")]
        [Description("Set to true to export detailed information about each record, of false to export a summary.")]
        public bool ExportDetailed { get; set; }

        public ExportCustomers() : base("customers")
        {
            Name = "Export Customers";

            // Defaults to the modified-since mode, starting from construction time, with detailed
            // records.
            CustomerExportType = CustomerExportTypeEnum.Modified;
            DateModified = DateTime.Now;
            ExportDetailed = true;
        }

        protected override List<Customer> GetRecords()
        {
            var Customers = new List<Customer>();
            // Holds the server time from the response. It is applied only when no per-customer
            // fetch follows, because GetCustomersById updates DateModified itself.
            DateTime? SaveDateModified = null;

            if (CustomerExportType == CustomerExportTypeEnum.Modified)
            {
                // x and y are the page size and start offset supplied by GetPaginatedData.
                var Response = GetPaginatedData((x, y) => Client.GetUpdatedCustomers(DateModified, x, y));

                if (Response.DateTime.HasValue)
                    SaveDateModified = Response.DateTime.Value;

                Customers = Response.Result.CUSTOMERS;
            }
            else if (CustomerExportType == CustomerExportTypeEnum.LookupById)
            {
                Customers = GetCustomersById(ParseIds());
            }
            else
            {
                // Every type other than Modified and LookupById ends up here, and GetMatchMode
                // maps it to a match field, with email as the fallback.
                var Response = Client.GetCustomers(GetMatchMode(), (string)LookupValue);
                if (Response.DateTime.HasValue)
                    SaveDateModified = Response.DateTime;

                Customers = Response.Result.CUSTOMERS;
            }
            
            // LookupById already returns full records, so it is not fetched a second time.
            if (ExportDetailed && CustomerExportType != CustomerExportTypeEnum.LookupById)
            {
                // Customers without an ID are dropped from the detailed export.
                List<int> CustomerIds = Customers.Where(c => c.CUSTOMER_ID.HasValue).Select(c => c.CUSTOMER_ID.Value).ToList();
                Customers = GetCustomersById(CustomerIds);
            }
            else if (SaveDateModified.HasValue)
            {
                DateModified = SaveDateModified.Value;
            }

            return Customers;
        }

        /// <summary>
        /// Fetches customers one request at a time and tracks the newest last-modified date,
        /// starting from the current DateModified. If progress is cancelled, the loop stops early
        /// and DateModified is left unchanged.
        /// </summary>
        private List<Customer> GetCustomersById(List<int> ids)
        {
            List<Customer> Customers = new List<Customer>();
            DateTime Latest = DateModified;
            for (int i = 0; i < ids.Count; i++)
            {
                if (Parent.Progress.Cancelled)
                    break;

                var Response = Client.GetCustomer(ids[i]);
                Customers.Add(Response.Result.CUSTOMER);

                if (Response.Result.CUSTOMER.DATES != null && Response.Result.CUSTOMER.DATES.DATE_LAST_MODIFIED != null
                    && Response.Result.CUSTOMER.DATES.DATE_LAST_MODIFIED > Latest)
                {
                    Latest = Response.Result.CUSTOMER.DATES.DATE_LAST_MODIFIED.Value.Value;
                }

                // Progress comes from the zero-based index, so it never reaches 100 inside the
                // loop; for example, i = 9 of 10 ids reports 90.
                Parent.Progress.Update((int)((double)i / (double)ids.Count * 100));
            }
            if (!Parent.Progress.Cancelled)
                DateModified = Latest;

            return Customers;
        }

        /// <summary>
        /// Accepts either a list value or a comma-separated string. Entries that don't parse,
        /// including blanks such as the middle of "1,,2", are logged and skipped without failing
        /// the export.
        /// </summary>
        private List<int> ParseIds()
        {
            List<string> idStrings;
            List<int> ids = new List<int>();
            if (LookupValue.Type == QuaberiaObjectType.ListValue)
            {
                idStrings = (List<string>)LookupValue;
            }
            else
            {
                idStrings = new List<string>();
                string singleId = (string)LookupValue;
                idStrings.AddRange(singleId.Split(new char[] { ',' }));
            }

            foreach (var idString in idStrings)
            {
                int id;
                if (int.TryParse(idString, out id))
                {
                    ids.Add(id);
                }
                else
                {
                    Parent.Log.Error($"The ID '{idString}' specified in the Lookup Value setting is not a valid integer.");
                }
            }
            return ids;
        }

        private string GetMatchMode()
        {
            switch (CustomerExportType)
            {
                case CustomerExportTypeEnum.LookupByAccountNumber:
                    return "account_number";
                case CustomerExportTypeEnum.LookupByName:
                    return "name";
                default:
                    return "email";
            }
        }
    }
}
