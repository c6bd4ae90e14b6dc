/*
 * Export options: export everything, or only records past a date, plus an optional list of
 * filters. ToString summarizes them.
 */
#region using

using System;
using System.Collections.Generic;
using System.ComponentModel;

using Quaberia.CRM.MagneticHQ.Converters;

#endregion

namespace Quaberia.CRM.MagneticHQ.Settings {

    [Serializable()]
    public class ExportSettings {

        #region Public Properties

        [Category("Export Settings"), DisplayName("Export All"), Description("Set to true to export all records from Magnetic HQ")]
        public bool ExportAll { get; set; }

        [Category("Export Settings"), DisplayName("Export Date"), Description("If Export All is set to false, records beyond this date will be exported from Magnetic HQ.")]
        public DateTime ExportDate { get; set; }

        [Category("Export Settings"), DisplayName("Filters"), Description("Optionally filter your export from Magnetic HQ"), TypeConverter(typeof(FilterConverter))]
        public List<Filter> Filters { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// The defaults are a modified-only export from 1 January 1970 with an empty, non-null
        /// filter list, which ToString relies on.
        /// </summary>
        public ExportSettings() {
            this.ExportAll = false;
            this.ExportDate = new DateTime(1970, 1, 1);
            this.Filters = new List<Filter>();
        }

        #endregion

        #region Overridden Methods

        public override string ToString() {
            // With the defaults, this yields "Exporting modified records from 01/01/1970 00:00:00,
            // with no filters applied". One filter gives "1 filter", with no s. The "/" and ":" in
            // the format take the current culture's separators.
            return string.Format("Exporting {0} records{1}, with {2} filter{3} applied", ExportAll ? "all" : "modified", ExportAll ? "" : " from " + this.ExportDate.ToString("dd/MM/yyyy HH:mm:ss"), Filters.Count == 0 ? "no" : Filters.Count.ToString(), Filters.Count != 1 ? "s" : "");
        }

        #endregion

    }

}
