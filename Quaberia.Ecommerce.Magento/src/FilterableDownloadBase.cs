/*
 * Base class for Magento exports that restrict records with an XML-RPC filter struct. GetFilters
 * builds that struct from up to three sources. The first is an optional user filter on any
 * property. The second is a created_at lower bound from StartDate. The third is an updated_at
 * lower bound from DownloadFrom, which is added unless DownloadAll is set. The working dates carry
 * across a run only when GetFilters runs first, UpdateWorkingDownloadFrom is then fed each
 * record's modified date, and SetDownloadFrom is called last, moving DownloadFrom to the latest
 * date seen. LogFilters writes the finished struct to the debug log in readable form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Quaberia.Core;
using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.Magento.Objects;
using Quaberia.Ecommerce.Magento.XmlRpc;

namespace Quaberia.Ecommerce.Magento
{
    [Serializable]
    public abstract class FilterableDownloadBase : DownloadBase
    {
        #region Properties

        #region Filter Settings

        [Category("Filter Settings")]
        [DisplayName("Filter Type")]
        [Description("The check to perform on the value of the filter property")]
        public FilterType FilterType { get; set; }

        [Category("Filter Settings")]
        [DisplayName("Filter Property")]
        [Description("The property to filter the records on")]
        public QuaberiaObject FilterProperty { get; set; }

        [Category("Filter Settings")]
        [DisplayName("Filter Value")]
        [Description("The value to filter the records on")]
        public QuaberiaObject FilterValue { get; set; }

        #endregion

        #region Export Settings

        /// <summary>
        /// When true the updated_at bound is left out, so every record passing the other filters is
        /// exported.
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Export All")]
        [Description("Set to true to export all records, or false to export modified records")]
        public bool DownloadAll { get; set; }

        /// <summary>
        /// Held in local time; GetFilters converts it to UTC for the filter, and SetDownloadFrom
        /// writes the advanced value back after a successful run.
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Export From")]
        [Description("The rolling date to export modified records from")]
        public DateTime DownloadFrom { get; set; }

        /// <summary>
        /// DateTime.MinValue means no created_at bound is added.
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Start Date")]
        [Description("The initial start date of the integration. No data created before this date will be exported.")]
        public DateTime StartDate { get; set; }

        #endregion

        #region Working Values

        /// <summary>
        /// Set from StartDate in UTC by GetFilters and used only to build the created_at filter.
        /// </summary>
        private DateTime _workingStartDate = DateTime.MinValue;
        /// <summary>
        /// Shared across one run: GetFilters seeds it from DownloadFrom, UpdateWorkingDownloadFrom
        /// raises it, and SetDownloadFrom persists it.
        /// </summary>
        private DateTime _workingDownloadFrom = DateTime.MinValue;

        protected DateTime WorkingDownloadFrom { get { return _workingDownloadFrom; } }

        #endregion

        #region Derived Properties

        protected bool HasFilter
        {
            get { return FilterProperty.IsNotNullOrEmpty(); }
        }

        #endregion

        #endregion

        #region Constructors

        public FilterableDownloadBase(string fileType)
            : base(fileType)
        {
            Name = "Filterable Download Base";

            // Equality is the default comparison; it only applies when exactly one value is given,
            // because several values always become an "in" filter.
            FilterType = FilterType.eq;
            FilterProperty = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            FilterValue = new QuaberiaObject(QuaberiaObjectType.StaticValue);

            DownloadAll = false;
            DownloadFrom = DateTime.MinValue;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Builds one property's condition struct. A list value, or a comma-separated string such
        /// as "a, b", becomes {"in": ["a", "b"]} whatever the filter type. A single value becomes
        /// e.g. {"gt": "5"}, keyed by the enum name, or {"null": "true"} and {"null": "false"} for
        /// isnull and notnull, where the value itself is ignored. A null value yields an empty
        /// struct.
        /// </summary>
        protected XmlRpcStruct GenerateFilter(FilterType filterType, QuaberiaObject filterValue)
        {
            XmlRpcStruct filter = new XmlRpcStruct();

            if (filterValue != null)
            {

                string[] filters = null;

                if (filterValue.Type == QuaberiaObjectType.ListValue)
                    filters = ((List<string>)filterValue).ToArray();
                else
                    filters = Array.ConvertAll(((string)filterValue).Split(','), p => p.Trim());

                if (filters.Length > 1)
                {
                    filter.Add("in", filters);
                }
                else if (filters.Length == 1)
                {
                    switch (filterType)
                    {
                        case FilterType.isnull:
                            filter.Add("null", "true");
                            break;
                        case FilterType.notnull:
                            filter.Add("null", "false");
                            break;
                        default:
                            filter.Add(filterType.ToString(), filters[0]);
                            break;
                    }
                }
            }

            return filter;
        }

        /// <summary>
        /// Keeps the latest modified date seen in this run. Dates that fail to parse are ignored. A
        /// parsed date is UTC, as the working value is; SetDownloadFrom saves it as local time.
        /// </summary>
        protected void UpdateWorkingDownloadFrom(string date)
        {
            DateTime modifiedDate;
            if (DateTime.TryParse(date, out modifiedDate))
            {
                if (modifiedDate > _workingDownloadFrom)
                {
                    _workingDownloadFrom = modifiedDate;
                }
            }
        }

        protected void SetDownloadFrom()
        {
            // Only a successful run advances the date, so after a failure the next run asks again
            // for everything updated since the last good run.
            if (LastResult.Success())
                DownloadFrom = TimeZoneInfo.ConvertTimeFromUtc(_workingDownloadFrom, TimeZoneInfo.Local);
        }

        /// <summary>
        /// Recomputes both working dates from the settings on every call, discarding any value left
        /// over from an earlier run.
        /// </summary>
        protected XmlRpcStruct GetFilters()
        {
            XmlRpcStruct filters = new XmlRpcStruct();

            _workingDownloadFrom = TimeZoneInfo.ConvertTimeToUtc(DownloadFrom);
            _workingStartDate = TimeZoneInfo.ConvertTimeToUtc(StartDate);

            // only download records with the specified filter key-value pair
            if (HasFilter)
            {
                XmlRpcStruct filter = GenerateFilter(FilterType, FilterValue);
                filters.Add((string)FilterProperty, filter);
            }

            // only download records that were created after the specified start date
            if (StartDate != DateTime.MinValue && !filters.ContainsKey("created_at"))
            {
                // Skipped when the user filter already targets created_at, since the struct holds
                // one condition per property; the "s" format writes the UTC date in sortable form
                // with no offset.
                XmlRpcStruct filter = GenerateFilter(FilterType.gt, _workingStartDate.ToString("s"));
                filters.Add("created_at", filter);
            }

            // only download records that were updated since the start of the last run
            if (!DownloadAll && !filters.ContainsKey("updated_at"))
            {
                // Likewise skipped when the user filter targets updated_at, so a user condition on
                // that property replaces the rolling bound.
                XmlRpcStruct filter = GenerateFilter(FilterType.gt, _workingDownloadFrom.ToString("s"));
                filters.Add("updated_at", filter);
            }

            return filters;
        }

        /// <summary>
        /// Writes one debug line per condition and turns operator keys into symbols. For example, a
        /// property qty with {"gt": "5"} logs "Filtering records where qty &gt; 5", while an "in"
        /// list takes the default branch and logs its values joined by commas. Nothing is logged
        /// unless debug logging is enabled.
        /// </summary>
        protected void LogFilters(XmlRpcStruct filters)
        {
            if (DebugLoggingEnabled)
            {
                if (filters.Keys.Count == 0)
                {
                    Parent.Log.Debug("No filters specified");
                    return;
                }

                foreach (var filterKey in filters.Keys)
                {
                    // Each value is cast to XmlRpcStruct, matching the shape GetFilters builds.
                    var filterValues = (XmlRpcStruct)filters[filterKey];

                    foreach (var filterValue in filterValues.Keys)
                    {
                        string filter;
                        string value = string.Empty;

                        if (filterValues[filterValue] is string[])
                        {
                            var valueArray = filterValues[filterValue] as string[];
                            for (int i = 0; i < valueArray.Length; i++)
                            {
                                value += valueArray[i];
                                if (i < valueArray.Length - 1)
                                {
                                    value += ", ";
                                }
                            }
                        }
                        else
                        {
                            value = filterValues[filterValue].ToString();
                        }

                        switch (filterValue.ToString())
                        {
                            case "eq":
                                filter = "=";
                                break;
                            case "gt":
                                filter = ">";
                                break;
                            case "isnull":
                                filter = "is";
                                value = "NULL";
                                break;
                            case "lt":
                                filter = "<";
                                break;
                            case "notnull":
                                filter = "is not";
                                value = "NULL";
                                break;
                            default:
                                filter = filterValue.ToString();
                                break;
                        }

                        Parent.Log.Debug(string.Format("Filtering records where {0} {1} {2}", filterKey, filter, value));
                    }
                }
            }
        }

        /// <summary>
        /// When ShouldUpgrade reports settings saved before 1.5.45, DownloadFrom is seeded from
        /// LastRan so modified-record exports continue from the last run time.
        /// </summary>
        public override void Upgrade(Version serializedVersion)
        {
            Version downloadFromVersion = new Version("1.5.45");
            if (this.ShouldUpgrade(serializedVersion, downloadFromVersion))
            {
                this.DownloadFrom = this.LastRan;

                serializedVersion = downloadFromVersion;
            }
        }

        #endregion
    }
}
