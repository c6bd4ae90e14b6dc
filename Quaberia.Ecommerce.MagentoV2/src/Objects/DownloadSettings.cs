/*
 * Holds the cut-off dates and mode for an export and describes them as text; the ComponentModel
 * attributes group and label the properties for designer tools such as a property grid.
 */
using System;
using System.ComponentModel;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.MagentoV2.Objects;
namespace Quaberia.Ecommerce.MagentoV2.Objects
{
    public class DownloadSettings
    {
        /// <summary>
        /// Both dates start at the current local time and the mode at Modified, so unless changed
        /// the cut-off is the moment this object was built.
        /// </summary>
        public DownloadSettings()
        {
            DateModified = DateTime.Now;
            DateCreated = DateTime.Now;
            ExportType = ExportTypeEnum.Modified;
        }

        /// <summary>
        /// Used when exporting modified records.
        /// </summary>
        [Category("Export Settings"), DisplayName("Date Modified"), Description("Used when exporting modified records.")]
        public DateTime DateModified { get; set; }

        /// <summary>
        /// Used when exporting new records.
        /// </summary>
        [Category("Export Settings"), DisplayName("Date Created"),
         Description("Used when exporting new records.")]
        public DateTime DateCreated { get; set; }

        /// <summary>
        /// Determines if records being exported are modified, new or all records.
        /// </summary>
        [Category("Export Settings"), DisplayName("Export Modified, New or All Records"),
         Description("If modified, new or all records should be exported.")]
        public ExportTypeEnum ExportType { get; set; }

        public override string ToString()
        {
            // Starts empty, so any ExportType value not matched by the cases below yields an empty
            // string.
            string returnString = string.Empty;

            // Only the date that belongs to the chosen mode appears in the text; the other is
            // ignored, and All shows neither. The dates are formatted with the current culture.
            switch (ExportType)
            {
                case ExportTypeEnum.All:
                    returnString = "Downloading all records";
                    break;
                case ExportTypeEnum.Modified:
                    returnString = string.Format("Modified records since {0}", DateModified);
                    break;
                case ExportTypeEnum.New:
                    returnString = string.Format("New records created since {0}", DateCreated);
                    break;
            }

            return returnString;
        }
    }
}
