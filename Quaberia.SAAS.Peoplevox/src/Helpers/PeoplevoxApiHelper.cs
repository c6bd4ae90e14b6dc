using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using FileHelpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.SAAS.Peoplevox.Objects;
using Quaberia.SAAS.Peoplevox.PVXService;

namespace Quaberia.SAAS.Peoplevox.Helpers
{
    /// <summary>
    /// The calls that several tasks make to Peoplevox: paged reads of a template or report, the
    /// orders (or their lines) for a list of order numbers, search clauses turned into the
    /// service's search text, report columns, and the check of a save template.
    /// </summary>
    public static class PeoplevoxApiHelper
    {
        /// <summary>
        /// Waits until the given number of seconds has passed since the last call.
        /// </summary>
        public static void HandleApiCallDelay(int apiCallDelay, DateTime? lastApiCall)
        {
            if (lastApiCall.HasValue)
            {
                var wait = lastApiCall.Value.AddSeconds(apiCallDelay) - DateTime.Now;

                if (wait > TimeSpan.Zero)
                    Thread.Sleep(wait);
            }
        }

        /// <summary>
        /// Joins the clauses (each with its sub clauses, each sub clause after its own operator) with
        /// AND, and adds a clause for records whose date field is at or after the date given,
        /// written in the connection's time zone.
        /// </summary>
        public static string ConvertSearchClausesToExportSettingString(List<SearchClause> searchClauses, string dateField = null, DateTime? createdSince = null, PeoplevoxConnection connection = null, string template = null, bool isExportTask = false)
        {
            var parts = new List<string>();

            foreach (var clause in searchClauses ?? new List<SearchClause>())
            {
                var text = clause.Clause;

                if (clause.SubSearchClauses != null && clause.SubSearchClauses.Count > 0)
                    text = "(" + text + string.Concat(clause.SubSearchClauses.Select(s => string.Format(" {0} {1}", s.Operator, s.Clause))) + ")";

                parts.Add(text);
            }

            if (!string.IsNullOrEmpty(dateField) && createdSince.HasValue)
            {
                var since = createdSince.Value;

                if (connection != null && since.Kind != DateTimeKind.Unspecified)
                    since = TimeZoneInfo.ConvertTime(since, TimeZoneInfo.FindSystemTimeZoneById(connection.TimeZoneInfoId));

                parts.Add(string.Format("[{0}] >= DateTime({1})", dateField, since.ToString("yyyy,MM,dd,HH,mm,ss")));
            }

            return string.Join(" AND ", parts);
        }

        /// <summary>
        /// Asks the report for the columns chosen (all when none are), adding the order-by column
        /// when it is not among them.
        /// </summary>
        public static GetReportRequest AddColumns(GetReportRequest request, QuaberiaObject columns, bool downloadAll, string orderBy)
        {
            List<string> names = columns != null ? (List<string>)columns : new List<string>();

            names = names.Where(n => !string.IsNullOrWhiteSpace(n)).Select(n => n.Trim().Trim('[', ']')).ToList();

            if (names.Count > 0 && !string.IsNullOrEmpty(orderBy) && !names.Contains(orderBy.Trim('[', ']')))
                names.Add(orderBy.Trim('[', ']'));

            request.Columns = names.Count > 0 ? string.Join(",", names.Select(n => "[" + n + "]")) : null;

            return request;
        }

        /// <summary>
        /// The names of the report's columns.
        /// </summary>
        public static QuaberiaObject GetReportColumns(PeoplevoxConnection connection, string template, bool throwOnError)
        {
            var response = connection.Client.GetReportColumns(connection.Credentials, template);

            if (response.ResponseId != 0)
            {
                if (throwOnError)
                    throw new Exception(response.Detail);

                return new QuaberiaObject(QuaberiaObjectType.ListValue, new List<string>());
            }

            var rows = PeoplevoxSerializeHelper.ParseCsv(response.Detail);

            return new QuaberiaObject(QuaberiaObjectType.ListValue, rows.Count > 0 ? rows[0].ToList() : new List<string>());
        }

        /// <summary>
        /// Reads every page of a template (or of a report) that matches the search, pausing
        /// between calls.
        /// </summary>
        public static ListOfPVXObject GetPeoplevoxSubClassData<PVXObject, ListOfPVXObject>(PeoplevoxConnection connection, string columns, int itemsPerPage, string search, string template, int apiCallDelay, IProgress progress, ILog log, bool report)
            where PVXObject : class, new()
            where ListOfPVXObject : List<PVXObject>, new()
        {
            var records = new ListOfPVXObject();
            var serializeHelper = new PeoplevoxSerializeHelper();
            DateTime? lastApiCall = null;
            int pageNo = 0;
            ListOfPVXObject page;

            do
            {
                HandleApiCallDelay(apiCallDelay, lastApiCall);

                IntegrationResponse response = report
                    ? connection.Client.GetReportData(connection.Credentials, new GetReportRequest { TemplateName = template, PageNo = ++pageNo, ItemsPerPage = itemsPerPage, SearchClause = search, Columns = string.IsNullOrEmpty(columns) ? null : columns })
                    : connection.Client.GetData(connection.Credentials, new GetRequest { TemplateName = template, PageNo = ++pageNo, ItemsPerPage = itemsPerPage, SearchClause = search });

                lastApiCall = DateTime.Now;

                if (response.ResponseId != 0)
                    throw new Exception(response.Detail);

                page = string.IsNullOrEmpty(response.Detail) ? new ListOfPVXObject() : serializeHelper.Serialize<PVXObject, ListOfPVXObject>(response.Detail);
                records.AddRange(page);
                log.Debug(string.Format("Received {0} of {1} {2} records from Peoplevox", records.Count, response.TotalCount, template));
            }
            while (page.Count == itemsPerPage && !progress.Cancelled);

            return records;
        }

        /// <summary>
        /// The sales or purchase orders, or their lines, of the order numbers given, asked for a
        /// hundred order numbers at a time.
        /// </summary>
        public static ListOfPVXObject GetPeoplevoxOrderData<PVXObject, ListOfPVXObject>(PeoplevoxConnection connection, List<string> orderNumbers, bool salesOrders, bool items, int apiCallDelay, IProgress progress, ILog log)
            where PVXObject : class, new()
            where ListOfPVXObject : List<PVXObject>, new()
        {
            var field = salesOrders ? "SalesOrderNumber" : "PurchaseOrderNumber";
            var template = string.Format("{0} order{1}", salesOrders ? "Sales" : "Purchase", items ? " items" : "s");
            var records = new ListOfPVXObject();
            var numbers = orderNumbers.Where(n => !string.IsNullOrEmpty(n)).Distinct().ToList();

            for (int i = 0; i < numbers.Count; i += 100)
            {
                var search = string.Join(" OR ", numbers.Skip(i).Take(100).Select(n => string.Format("{0}.Equals(\"{1}\")", field, n)));
                records.AddRange(GetPeoplevoxSubClassData<PVXObject, ListOfPVXObject>(connection, null, 100, search, template, apiCallDelay, progress, log, false));
            }

            return records;
        }

        /// <summary>
        /// Checks that the save template in Peoplevox has a column for each field of the record
        /// (the external id aside); msg names the missing ones.
        /// </summary>
        public static bool ValidateTemplate<PVXObject>(PeoplevoxConnection connection, string template, string helpLink, out string msg)
            where PVXObject : class
        {
            msg = string.Empty;
            var response = connection.Client.GetSaveTemplate(connection.Credentials, template);

            if (response.ResponseId != 0)
            {
                msg = string.Format("Could not read the template '{0}' from Peoplevox: {1}", template, response.Detail);
                return false;
            }

            var rows = PeoplevoxSerializeHelper.ParseCsv(response.Detail);
            var columns = rows.Count > 0 ? rows[0].Select(PeoplevoxSerializeHelper.Normalise).ToList() : new List<string>();
            var missing = new FileHelperEngine<PVXObject>().Options.FieldsNames
                .Where(f => f != nameof(BaseObject.ExternalId) && !columns.Contains(PeoplevoxSerializeHelper.Normalise(f)))
                .ToList();

            if (missing.Count > 0)
            {
                msg = string.Format("The template '{0}' in Peoplevox does not have the columns {1}. Please add them to the template in Peoplevox; see {2}.", template, string.Join(", ", missing), helpLink);
                return false;
            }

            return true;
        }
    }
}
