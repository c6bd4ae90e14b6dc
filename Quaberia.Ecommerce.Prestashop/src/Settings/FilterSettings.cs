/*
 * Export settings shown in a property grid. They choose between exporting everything and exporting
 * only records changed since a date, and hold a list of filters; ToString gives a one-line
 * summary.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Quaberia.Ecommerce.Prestashop.Settings
{
    [Serializable]
    public class FilterSettings
    {
        [
            NotifyParentProperty(true),
            DisplayName("Export All"),
            Description("Set to true to ignore the Export From date and export every record available in Prestashop."),
            Category("Export Settings")
        ]
        public bool DownloadAll { get; set; }

        [
            NotifyParentProperty(true),
            DisplayName("Export From"),
            Description("The date you wish to export orders from."),
            Category("Export Settings")
        ]
        public DateTime DownloadFrom { get; set; }
        [
          NotifyParentProperty(true),
          DisplayName("Filters"),
          Description("Settings to allow filtering of the export data."),
          Category("Export Settings"),
          TypeConverter(typeof(Quaberia.Ecommerce.Prestashop.Converters.FilterListConverter))
        ]
        public List<Filter> Filters { get; set; }

        public FilterSettings()
        {
            this.DownloadAll = false;
            // DownloadFrom defaults to the moment of construction, so a fresh instance starts from
            // now.
            this.DownloadFrom = DateTime.Now;
            this.Filters = new List<Filter>();
        }

        public override string ToString()
        {
            int filterCount = this.Filters.Count;
            string downloadText = !DownloadAll ? "modified records from " + DownloadFrom.ToString() : "all records";
            // With DownloadAll false and one filter this reads 'Downloading modified records from
            // <date>, 1 filter configured'. Zero filters give 'with no filters', and any other
            // count adds the plural s.
            return string.Format("Downloading {0}, {1} filter{2} configured", (object)downloadText, (object)(!(filterCount > 0) ? "with no" : filterCount.ToString()), (object)(filterCount != 1 ? "s" : string.Empty));
        }
    }
}
