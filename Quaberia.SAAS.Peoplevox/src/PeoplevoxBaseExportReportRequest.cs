using System;
using System.ComponentModel;
using System.Drawing.Design;
using Quaberia.Core.Objects;
using Quaberia.SAAS.Peoplevox.Editors;
using Quaberia.SAAS.Peoplevox.PVXService;
using System.Collections.Generic;
using Quaberia.SAAS.Peoplevox.Objects;
using System.Linq;
using Quaberia.SAAS.Peoplevox.Converters;
using Quaberia.SAAS.Peoplevox.Helpers;

namespace Quaberia.SAAS.Peoplevox
{
    /// <summary>
    /// Report export through GetReportData, supporting chosen columns, a filter, ordering and a
    /// rolling "since" date for modified records.
    /// </summary>
    public abstract class PeoplevoxBaseExportReportRequest<PVXObject, ListOfPVXObject> : PeoplevoxBaseExport<PVXObject, ListOfPVXObject>
        where PVXObject : BaseObject, new()
        where ListOfPVXObject : List<PVXObject>, new()
    {
         #region Members

        /// <summary>
        /// Cache should we need to update created since field
        /// </summary>
        protected List<SearchClause> _searchClausesCache = null;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether to download all records.
        /// </summary>
        [Category("Export Settings"), DisplayName("Export All"), Description("Optionally download all records from Peoplevox")]
        public bool DownloadAll { get; set; }

        /// <summary>
        /// Gets or sets the export since.
        /// </summary>
        [Category("Export Settings"), DisplayName("Export Date"), Description("The rolling date to export records from")]
        public DateTime CreatedSince { get; set; }

        /// <summary>
        /// Gets or sets the columns.
        /// </summary>
        [Category("Peoplevox Settings"), DisplayName("Columns"), Description("Optionally list the columns you wish to export from Peoplevox."), Editor(typeof(ReportColumnEditor), typeof(UITypeEditor)), TypeConverter(typeof(ColumnConverter))]
        public QuaberiaObject Columns { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="PeoplevoxBaseExportReportRequest"/> class.
        /// </summary>
        /// <param name="template">The template.</param>
        public PeoplevoxBaseExportReportRequest(string template)
            : base(template)
        {
            this.Columns = new QuaberiaObject(QuaberiaObjectType.ListValue);
            this.DownloadAll = false;
            // By default the first run covers the last day.
            this.CreatedSince = DateTime.Now.AddDays(-1);
        }

        #endregion

        #region Events

        /// <summary>
        /// Gets the report order by.
        /// </summary>
        /// <returns></returns>
        protected virtual string OrderBy()
        {
            // Ordering by the date field puts the latest modified record last, which
            // TidyUpSettings relies on to advance the date.
            return DateField();
        }

        #endregion

        #region Methods

        /// <summary>
        /// This must be implemented in descending task, to set the name of the modified field in export modified
        /// </summary>
        /// <returns></returns>
        protected abstract string DateField();

        /// <summary>
        /// This must be implemented in descending task, to set the value of the modified field in export modified
        /// </summary>
        /// <param name="record"></param>
        /// <returns></returns>
        protected abstract string DateValue(PVXObject record);

        /// <summary>
        /// Gets the response.
        /// </summary>
        /// <param name="itemsPerPage">The items per page.</param>
        /// <param name="pageNo">The page no.</param>
        /// <param name="search">The search.</param>
        /// <param name="filter">The filter.</param>
        /// <returns></returns>
        protected override IntegrationResponse GetResponse(int itemsPerPage, int pageNo, string search, string filter)
        {
            var getRequest = new GetReportRequest
            {
                ItemsPerPage = itemsPerPage,
                PageNo = pageNo,
                TemplateName = Template(),
                FilterClause = filter,
                SearchClause = search,
                OrderBy = OrderBy(),
            };

            // AddColumns receives the order field as well, since report ordering needs that column
            // in the request.
            getRequest = PeoplevoxApiHelper.AddColumns(getRequest, Columns, DownloadAll, OrderBy());

            return PeoplevoxConnection.Client.GetReportData(PeoplevoxConnection.Credentials, getRequest);
        }

        /// <summary>
        /// Gets the search clause.
        /// </summary>
        /// <returns></returns>
        protected override string GetSearchClause()
        {
            // Reference comparison only: editing the existing list in place does not force an
            // update, while assigning a new list does.
            bool forceUpdate = !ReferenceEquals(SearchClauses, _searchClausesCache);

            if (forceUpdate)
                _searchClausesCache = SearchClauses;

            // Export All searches from 1 January 1970, covering all records, in place of the
            // rolling date.
            return PeoplevoxApiHelper.ConvertSearchClausesToExportSettingString(_searchClausesCache, DateField(), DownloadAll ? new DateTime(1970, 1, 1) : CreatedSince, PeoplevoxConnection, Template(), forceUpdate);
        }

        /// <summary>
        /// Update settings based upon record setttings
        /// </summary>
        /// <param name="records"></param>
        protected override void TidyUpSettings(List<PVXObject> records)
        {
            // With no records the date stays as it was, so the same window is queried again next
            // run.
            int lastIndex = records.Count - 1;

            if (lastIndex >= 0)
            {
                var lastRecord = records[lastIndex];

                // Ordering by the date field makes the last record the most recently modified one.
                DateTime? modified = ParseDate(DateValue(lastRecord));

                // Modified has a value
                if (modified.HasValue)
                {
                    DateTime expectedModifiedDate = modified.Value;

                    // Add a second on.
                    expectedModifiedDate = expectedModifiedDate.AddSeconds(1);

                    // ParseDate returns UTC, so it is converted back to local time to match how
                    // CreatedSince is stored.
                    CreatedSince = expectedModifiedDate.ToLocalTime();
                }
                else
                {
                    // use the current time
                    CreatedSince = DateTime.Now;
                }
            }
        }

        #endregion
    }
}
