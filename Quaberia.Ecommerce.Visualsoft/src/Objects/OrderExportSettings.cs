/*
 * Holds the settings that choose which orders an export picks up: not-yet-notified orders, or new
 * or modified orders since a date. By default it exports not-notified orders, with the date set to
 * the moment the object is built. ToString describes the current choice for display.
 */
using System;
using System.ComponentModel;

namespace Quaberia.Ecommerce.Visualsoft.Objects
{
    [Serializable()]
    public class OrderExportSettings
    {
        [Category("Export Settings"),
         DisplayName("Export From"),
         Description("Used when exporting new/modified records.")]
        public DateTime ExportFrom { get; set; }

        [Category("Export Settings"),
         DisplayName("Export Modified, New or Not Notified Orders"),
         Description("If modified, new or not yet notified orders should be exported.")]
        public OrderExportTypeEnum ExportType { get; set; }

        public OrderExportSettings()
        {
            // Local time, so a new settings object only covers orders from its creation time
            // onward.
            this.ExportFrom = DateTime.Now;
            this.ExportType = OrderExportTypeEnum.NotNotified;
        }

        public override string ToString()
        {
            string result = string.Empty;

            // A value outside these three cases falls through and returns the empty starting
            // string.
            switch (ExportType)
            {
                case OrderExportTypeEnum.NotNotified:
                    result = "Exporting orders that have not been notified";
                    break;
                case OrderExportTypeEnum.Modified:
                    // ExportFrom is formatted with the current culture's default date and time
                    // pattern.
                    result = $"Exporting modified orders since {ExportFrom}";
                    break;
                case OrderExportTypeEnum.New:
                    result = $"Exporting new orders created since {ExportFrom}";
                    break;
            }

            return result;
        }
    }
}
