/*
 * Holds the export-type choice for subscriber downloads, which starts at Modified, and supplies
 * the short summary the settings grid shows for it.
 */
using System.ComponentModel;
using Quaberia.Core;
using Quaberia.Core.Objects;

namespace Quaberia.Email.CampaignMonitor
{
    public class DownloadSettings
    {
        public DownloadSettings()
        {
            ExportType = ExportTypeEnum.Modified;
        }

        [DisplayName("Export Modified, New or All Records")]
        [Description("If modified, new or all records should be exported")]
        public ExportTypeEnum ExportType { get; set; }

        /// <summary>
        /// The expandable property grid shows this text as the collapsed value. An enum value
        /// outside the three cases gives an empty string.
        /// </summary>
        public override string ToString()
        {
            var exportType = string.Empty;

            switch (ExportType)
            {
                case ExportTypeEnum.All:
                    exportType = "Exporting all records";
                    break;
                case ExportTypeEnum.Modified:
                    exportType = "Exporting Modified records";
                    break;
                case ExportTypeEnum.New:
                    exportType = "Exporting New records";
                    break;
            }

            return exportType;
        }
    }
}
