/*
 * Holds the user-editable options for an export run, tagged with ComponentModel Category,
 * DisplayName and Description attributes for designer-style editors. ToString summarises the
 * chosen mode. Which date applies depends on ExportType: DateTimeModified for Modified,
 * DateTimeCreated for New, and neither for All.
 */
using System;
using System.Linq;
using System.ComponentModel;
using Quaberia.Core.Objects;
using System.Xml.Serialization;

namespace Quaberia.Ecommerce.PlentyMarkets.Objects
{
    [Serializable]
    public class ExportSettings
    {
        [Category("Export Settings")]
        [DisplayName("Date Modified")]
        [Description("Used when exporting modified records.")]
        public DateTime DateTimeModified { get; set; }

        [Category("Export Settings")]
        [DisplayName("Date Created")]
        [Description("Used when exporting new records.")]
        public DateTime DateTimeCreated { get; set; }

        [Category("Export Settings")]
        [DisplayName("Export Modified, New or All Records")]
        [Description("If modified, new or all records should be exported.")]
        public ExportTypeEnum ExportType { get; set; }

        [Category("Export Settings")]
        [DisplayName("Page Size")]
        [Description("The maximum number of records in each batch read from Sage. Increasing this will speed up the export but use more memory.")]
        public int PageSize { get; set; }

        /// <summary>
        /// By default, records modified since the moment of construction are exported, in pages of
        /// 50.
        /// </summary>
        public ExportSettings()
        {
            DateTimeModified = DateTime.Now;
            DateTimeCreated = DateTime.Now;
            ExportType = ExportTypeEnum.Modified;
            PageSize = 50;
        }

        /// <summary>
        /// For Modified with DateTimeModified at noon, this gives "Exporting modified records
        /// since" plus that time in the current culture's format; an ExportType outside the three
        /// cases gives an empty string.
        /// </summary>
        public override string ToString()
        {
            var description = string.Empty;
            switch (ExportType)
            {
                case ExportTypeEnum.All:
                    description = "Exporting all records";
                    break;
                case ExportTypeEnum.Modified:
                    description = $"Exporting modified records since {DateTimeModified}";
                    break;
                case ExportTypeEnum.New:
                    description = $"Exporting new records created since {DateTimeCreated}";
                    break;
            }
            return description;
        }
    }
}
