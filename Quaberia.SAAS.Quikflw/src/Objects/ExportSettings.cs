/*
 * Holds export options: whether all, new or modified records are exported, and the cutoff times
 * used for new and modified records. The ComponentModel attributes group and label each property
 * for property-grid style editors. ToString turns the chosen mode into a one-line summary.
 */
using System;
using System.ComponentModel;

namespace Quaberia.SAAS.Quikflw.Objects
{
    public class ExportSettings
    {
        [Category("Export Settings"), DisplayName("Date Created"), Description("Used when exporting new records.")]
        public DateTime DateTimeCreated { get; set; }
        
        [Category("Export Settings"), DisplayName("Date Modified"), Description("Used when exporting modified records.")]
        public DateTime DateTimeModified { get; set; }

        [Category("Export Settings"), DisplayName("Export Modified, New or All Records"), Description("If modified, new or all records should be exported.")]
        public ExportTypeEnum ExportType { get; set; }

        /// <summary>
        /// Both cutoffs start at the local time of construction and the mode starts as Modified, so
        /// a fresh instance reads as "Modified records since" that moment.
        /// </summary>
        public ExportSettings()
        {
            DateTimeCreated = DateTime.Now;
            DateTimeModified = DateTime.Now;
            ExportType = ExportTypeEnum.Modified;
        }

        public override string ToString()
        {
            string result = string.Empty;

            // Only the date that belongs to the chosen mode is shown, so New uses DateTimeCreated
            // and Modified uses DateTimeModified. Any other enum value leaves the result as an
            // empty string.
            switch(ExportType)
            {
                case ExportTypeEnum.All:
                        result = "Downloading all records";
                    break;

                case ExportTypeEnum.Modified:
                        result = string.Format("Modified records since {0}", DateTimeModified);
                    break;

                case ExportTypeEnum.New:
                        result = string.Format("New records since {0}", DateTimeCreated);
                    break;

            }
            return result;
        }

    }
}
