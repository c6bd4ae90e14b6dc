#region

using System;
using System.ComponentModel;
using Quaberia.VelriRen.Settings;
using Quaberia.Core.Interfaces;

#endregion

namespace Quaberia.VelriRen.Tasks.Rest.Settings
{
    /// <summary>
    ///     Export settings for VelriRen Manage tasks
    /// </summary>
    [DisplayName("Export Settings")]
    [Description("Select which records will be exported.")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ExportSettings
    {
        /// <summary>
        /// Used when querying VelriRen for New records (e.g. only records with an created date after this date will be exported).
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Date Created")]
        [Description("Used when querying VelriRen for New records (e.g. only records with an created date after this date will be exported).")]
        public DateTime DateTimeCreated { get; set; }

        /// <summary>
        /// Used when querying VelriRen for New or Modified records (e.g. only records with an update date after this date will be exported).
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Date Modified")]
        [Description("Used when querying VelriRen for New or Modified records (e.g. only records with an update date after this date will be exported).")]
        public DateTime DateTimeModified { get; set; }

        /// <summary>
        /// If modified, new or all records should be exported.
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Export Modified, New or All Records")]
        [Description("If modified, new or all records should be exported.")]
        public ExportTypeEnum ExportType { get; set; }

        /// <summary>
        /// The number of records to fetch per page (max 1000). Increasing this will reduce the number of requests to the VelriRen API.
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Page Size")]
        [Description("The number of records to fetch per page (max 1000). Increasing this will reduce the number of requests to the VelriRen API.")]
        public int PageSize { get; set; }

        /// <summary>
        ///     Default constructor
        /// </summary>
        public ExportSettings()
        {
            // By default, records changed within the hour before the settings object was created,
            // in local time.
            DateTimeCreated = DateTime.Now.AddHours(-1);
            DateTimeModified = DateTime.Now.AddHours(-1);
            ExportType = ExportTypeEnum.Modified;
            // Default page size; the description above states a maximum of 1000, which this class
            // does not check.
            PageSize = 100;
        }

        /// <summary>
        ///     ToString method
        /// </summary>
        /// <returns>text</returns>
        public override string ToString()
        {
            // An ExportType with no case below yields an empty string.
            var text = string.Empty;

            switch (ExportType)
            {
                case ExportTypeEnum.All:
                    text = "All records";
                    break;

                case ExportTypeEnum.Modified:
                    text = $"Records modified since {DateTimeModified}";
                    break;

                case ExportTypeEnum.New:
                    text = $"Records created since {DateTimeCreated}";
                    break;
            }

            return text;
        }
    }
}
