/*
 * Downloads a named Peoplevox report page by page and saves it as an XML file. It then moves the
 * CreatedSince setting forward so the next run fetches only newer rows. RunPeoplevoxInternal first
 * checks the settings and applies the timeout to the service client. It builds one
 * GetReportRequest from the template, order field, columns and search clauses. It keeps asking for
 * pages until the page count times the page size reaches the server's total. The rows are joined
 * into one CSV text, and a CsvToXml task converts that text into OutputFile. After that, the saved
 * file is read back to find the newest value of the date field. That date plus one second becomes
 * the new CreatedSince, and the cached search-clause list decides whether the next request asks
 * only for new or changed records.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Objects;
using Quaberia.Core.Progress;
using Quaberia.Documents.CSV;
using Quaberia.SAAS.Peoplevox.Converters;
using Quaberia.SAAS.Peoplevox.Editors;
using Quaberia.SAAS.Peoplevox.Enums;
using Quaberia.SAAS.Peoplevox.Helpers;
using Quaberia.SAAS.Peoplevox.Objects;
using Quaberia.SAAS.Peoplevox.PVXService;
using ConnectionState = System.Data.ConnectionState;

namespace Quaberia.SAAS.Peoplevox.Tasks
{
    [Serializable]
    [HelpLink("peoplevox/export-report.html")]
    [Task("Export Report", "Workflow")]
    public class ExportReport : PeoplevoxBase
    {
        [Category("Export Settings")]
        [DisplayName("Timeout (In Minutes)")]
        [Description("Amount of time (in minutes) to allow Quaberia to run an operation")]
        public int ExportTimeout { get; set; }

        [Category("Export Settings")]
        [DisplayName("Export Date")]
        [Description("The rolling date to export records from")]
        public DateTime CreatedSince { get; set; }

        [Category("Export Settings")]
        [DisplayName("Export All")]
        [Description("Optionally download all records from Peoplevox")]
        public bool DownloadAll { get; set; }

        [Category("File Settings")]
        [DisplayName("Output File")]
        [Description("The file to save downloaded records to")]
        public QuaberiaObject OutputFile { get; set; }

        [Category("Peoplevox Settings")]
        [DisplayName("API Call Delay")]
        [Description("The number of seconds to wait between sending requests to the Peoplevox API")]
        public int ApiCallDelay { get; set; }

        [Category("Peoplevox Settings")]
        [DisplayName("Columns")]
        [Description("Optionally list the columns you wish to export from Peoplevox.")]
        [Editor(typeof(ReportColumnEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(ColumnConverter))]
        public QuaberiaObject Columns { get; set; }

        [Category("Peoplevox Settings")]
        [DisplayName("Date Created Field")]
        [Description("The date field on the report for Quaberia to use to retrieve new records. Leave empty to export all records.")]
        public QuaberiaObject DateModifiedField { get; set; }

        [Category("Xml Settings")]
        [DisplayName("Export As Elements")]
        [Description("Optionally export the report fields as elements rather than attribtues")]
        public bool DownloadAsElements { get; set; }

        [Category("Peoplevox Settings")]
        [DisplayName("Items Per Page")]
        [Description("Specify the amount of items to import/export per page.")]
        public int? ItemsPerPage { get; set; }

        [Category("Peoplevox Settings")]
        [DisplayName("Order By Field")]
        [Description("The field to use to order the records by. If left empty, it will default to the date created field.")]
        public QuaberiaObject OrderByField { get; set; }

        [Category("Xml Settings")]
        [DisplayName("Root")]
        [Description("The name of the root element of your output file.")]
        public QuaberiaObject Root { get; set; }

        [Category("Xml Settings")]
        [DisplayName("Row")]
        [Description("The name of each row element in your output file.")]
        public QuaberiaObject Row { get; set; }

        [Category("Peoplevox Settings")]
        [DisplayName("Search Clauses")]
        [Description("Optionally apply search clauses to your export")]
        [TypeConverter(typeof(SearchClauseConverter))]
        public List<SearchClause> SearchClauses { get; set; }

        [Category("Peoplevox Settings")]
        [DisplayName("Template")]
        [Description("Enter the name of the template you wish to export from Peoplevox.")]
        public QuaberiaObject TemplateName { get; set; }

        /// <summary>
        /// This holds the search-clause list used in the last run. It is compared by reference, not
        /// by content, so only assigning a new list object to SearchClauses counts as a change.
        /// </summary>
        private List<SearchClause> _searchClauseCache;

        public ExportReport() : base()
        {
            Name = "Export Report";
            ExportTimeout = 10;
            ApiCallDelay = 1;
            Columns = new List<string>() { "[Item code]", "[Item current available quantity]", "[Incremental change ID]", "[Timestamp]", "[Site reference]" }; /* default list for Incremental changes report V1 */
            DateModifiedField = "Timestamp";
            DownloadAll = false;
            DownloadAsElements = true;
            ItemsPerPage = 100;
            CreatedSince = DateTime.Now.AddDays(-1);
            OrderByField = "Incremental change ID";
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, string.Format("peoplevox_export_{0}.xml", "report"));
            Root = "InventoryChanges";
            Row = "InventoryChange";
            SearchClauses = new List<SearchClause>();
            TemplateName = "Incremental Changes Report V1";
        }

        protected override void RunPeoplevoxInternal()
        {
            String modifiedField = DateModifiedField;
            String field = OrderByField;
            // This condition reduces to "not DownloadAll and no date field". A full download may
            // leave the date field empty, but an incremental download may not.
            if ((!DownloadAll || !String.IsNullOrEmpty(modifiedField)) && String.IsNullOrEmpty(modifiedField))
            {
                throw new Exception("When performing a modified download with this task you must provide a date field, please check your settings and try again.");
            }

            // When no order field is set, rows are sorted by the date field, so paging follows the
            // same field used for incremental filtering.
            if (String.IsNullOrEmpty(field))
            {
                field = modifiedField;
            }

            // The page size is needed to request pages and to work out when the paging loop should
            // stop.
            if (!ItemsPerPage.HasValue)
            {
                throw new Exception("You have not provided a value for filtering items per page.");
            }

            int itemsPerPage = ItemsPerPage.Value;

            // The same timeout goes to the operation and to the binding's open, close, send and
            // receive limits. The default of 10 gives ten minutes for each.
            TimeSpan timeout = TimeSpan.FromMinutes(ExportTimeout);

            PeoplevoxConnection.Client.InnerChannel.OperationTimeout = timeout;
            PeoplevoxConnection.Client.Endpoint.Binding.CloseTimeout = timeout;
            PeoplevoxConnection.Client.Endpoint.Binding.OpenTimeout = timeout;
            PeoplevoxConnection.Client.Endpoint.Binding.ReceiveTimeout = timeout;
            PeoplevoxConnection.Client.Endpoint.Binding.SendTimeout = timeout;

            // This is true when SearchClauses is a different list object from the cache, such as
            // on the first run after construction. The new list is then cached, and the flag is
            // passed on when the search string is built.
            Boolean checkNewChangedRecsOnly = !ReferenceEquals(SearchClauses, _searchClauseCache);

            if (checkNewChangedRecsOnly)
            {
                _searchClauseCache = SearchClauses;
            }

            GetReportRequest request = new GetReportRequest();
            request.ItemsPerPage = itemsPerPage;
            request.TemplateName = Template();
            request.OrderBy = field;
            // A full download filters from 1970-01-01, which in effect takes every row. Otherwise
            // the filter starts at CreatedSince, which the end of each run moves forward.
            request.SearchClause = PeoplevoxApiHelper.ConvertSearchClausesToExportSettingString(_searchClauseCache, (string)DateModifiedField, DownloadAll ? new DateTime(1970, 01, 01) : CreatedSince, PeoplevoxConnection, Template(), checkNewChangedRecsOnly);
            if (!String.IsNullOrEmpty(request.SearchClause))
            {
                Log.Debug(request.SearchClause);
            }
            request = PeoplevoxApiHelper.AddColumns(request, Columns, DownloadAll, modifiedField);
            StringBuilder sb = new StringBuilder();
            // The count starts at zero, and page 1 takes it down by one to skip the CSV header row
            // that the loop then counts.
            int page = 0;
            int downCount = 0;
            IntegrationResponse response = new IntegrationResponse();
            DateTime? lastCall = null;
            // The loop stops when itemsPerPage times the pages fetched reaches the server's
            // TotalCount. For example, 100 per page with a total of 250 fetches pages 1, 2 and 3,
            // then stops because 300 is not less than 250.
            do
            {
                // On cancellation the loop ends early, and the rows gathered so far still go
                // through the XML conversion below.
                if (Progress.Cancelled)
                {
                    LastResult = ResultCode.Cancelled;
                    break;
                }
                request.PageNo = ++page;
                PeoplevoxApiHelper.HandleApiCallDelay(ApiCallDelay, lastCall);
                response = PeoplevoxConnection.Client.GetReportData(PeoplevoxConnection.Credentials, request);
                lastCall = DateTime.Now;
                // A ResponseId other than zero, or a missing Detail, ends the run with an
                // exception.
                if (response.ResponseId == 0 && response.Detail != null)
                {
                    InCount = response.TotalCount;
                    List<string> records = response.Detail.Split(new Char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries).ToList();
                    // Each page seems to repeat the CSV header line. Only page 1 keeps it, so the
                    // joined text has exactly one header. Later pages drop their first line, and
                    // page 1 takes one off the count so the header is not counted as a record.
                    if (page > 1)
                    {
                        if (records.Count > 0)
                        {
                            records.RemoveAt(0);
                        }                            
                    }
                    else
                    {
                        downCount = downCount - 1;
                    }

                    for (var j = 0; j < records.Count; j++)
                    {
                        sb.AppendLine(records[j]);
                        downCount = downCount + 1;
                    }
                }
                else
                {
                    throw new Exception("The response from Peoplevox was not valid, please check your Export Settings and run the task again.");
                }

                if (InCount > 0)
                {
                    // For example, 150 rows out of a total of 250 gives 60. The value is capped at
                    // 100 in case the row count ends above the reported total.
                    Int32 progress = (int)((float)(downCount) / (float)InCount * 100.0);
                    Progress.Update(progress > 100 ? 100 : progress);
                }
            } while (itemsPerPage * page < response.TotalCount);

            // The text is passed as a static value, so CsvToXml reads the CSV from memory rather
            // than from a file.
            CsvToXml csvToXMl = new CsvToXml();
            csvToXMl.InputFile = new QuaberiaObject(QuaberiaObjectType.StaticValue, sb.ToString());
            csvToXMl.OutputFile = OutputFile;
            csvToXMl.Root = Root;
            csvToXMl.Row = Row;
            csvToXMl.ExportAsElements = DownloadAsElements;
            csvToXMl.Run(new NullProgress(), Log, new QuaberiaObject(), null);

            OutCount = downCount;
            Log.Debug(String.Format("Downloaded {0} records from Peoplevox to {1}", OutCount, OutputFile));

            // The saved file is read back only when at least one row was written. With no rows,
            // CreatedSince stays the same and the next run covers the same window again.
            if (OutCount > 0)
            {
                using (var stream = OutputFile.OpenRead("Output File"))
                {
                    String exportRoot = Root;
                    String exportRow = Row;

                    XmlDocument doc = new XmlDocument();
                    doc.Load(stream);

                    // The field name is encoded in the same way as an XML name, for example a
                    // space becomes _x0020_, so it can be used to look up an element or attribute.
                    modifiedField = XmlConvert.EncodeName(modifiedField);

                    // This XPath finds every row element anywhere below the root element, whatever
                    // its depth.
                    XmlNodeList nodes = doc.SelectNodes("//" + exportRoot + "//" + exportRow);

                    foreach (XmlNode node in nodes)
                    {
                        if (!String.IsNullOrEmpty(modifiedField))
                        {
                            string date = null;
                            // The date is read from a child element or an attribute, to match the
                            // layout that DownloadAsElements gave CsvToXml.
                            if (DownloadAsElements)
                            {
                                if (node[modifiedField] != null)
                                {
                                    date = node[modifiedField].InnerText;
                                }
                            }
                            else
                            {
                                if (node.Attributes[modifiedField] != null)
                                {
                                    date = node.Attributes[modifiedField].Value;
                                }
                            }
                            if (!String.IsNullOrEmpty(date))
                            {
                                DateTime? d = ParseDate(date);

                                if (d.HasValue)
                                {
                                    // Each later date moves CreatedSince to that time plus one
                                    // second. After the loop it holds the newest date plus one
                                    // second, for example 10:15:30 becomes 10:15:31, so the next
                                    // run's filter starts just after the newest row downloaded.
                                    if (d.Value.ToLocalTime() > CreatedSince)
                                    {
                                        DateTime modified = d.Value.ToLocalTime();

                                        if(modified > CreatedSince)
                                        {
                                            CreatedSince = modified.AddSeconds(1);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The request uses the user-set template name, so this task can export any report the user
        /// names.
        /// </summary>
        protected override string Template()
        {
            return TemplateName;
        }
    }
}
