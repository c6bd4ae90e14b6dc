using System;
using System.ComponentModel;
using System.Xml.Serialization;
using Quaberia.Core.Objects;

namespace Quaberia.Ecommerce.WooCommerceV3.Objects
{
    /// <summary>
    /// A class to hold the available download settings for the connector.
    /// </summary>
    public class DownloadSettings
    {
        /// <summary>
        /// Date modified starting point used when filtering records.
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Date Modified")]
        [Description("Used when exporting modified records.")]
        public DateTime DateModified { get; set; }

        /// <summary>
        /// Date created starting point used when filtering records.
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Date Created")]
        [Description("Used when exporting new records.")]
        public DateTime DateCreated { get; set; }

        /// <summary>
        /// What records should be filtered; Modified/New/All?
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Export Modified, New or All Records")]
        [Description("If modified, new or all records should be exported.")]
        public ExportTypeEnum ExportType { get; set; }

        /// <summary>
        /// Basic Constructor.
        /// </summary>
        public DownloadSettings()
        {
            // Both start dates default to the local time of construction, so an unchanged Modified
            // or New export starts from now and picks up only later records.
            this.DateModified = DateTime.Now;
            this.DateCreated = DateTime.Now;
            // Defaults to exporting modified records, which filters on DateModified.
            this.ExportType = ExportTypeEnum.Modified;
        }

        /// <summary>
        /// Override of ToString().
        /// </summary>
        /// <returns>A string representation of this class.</returns>
        public override string ToString()
        {
            // An ExportType outside the three cases leaves this empty, so the method returns an
            // empty string rather than throwing.
            var toString = String.Empty;
            switch (this.ExportType)
            {
                case ExportTypeEnum.All:
                    toString = "Exporting all records";
                    break;
                case ExportTypeEnum.Modified:
                    // Formats the date with the current culture, so the text varies by machine
                    // locale.
                    toString = String.Format("Modified records since {0}", this.DateModified);
                    break;
                case ExportTypeEnum.New:
                    toString = String.Format("New records created since {0}", this.DateCreated);
                    break;
            }

            return toString;
        }
    }
}
