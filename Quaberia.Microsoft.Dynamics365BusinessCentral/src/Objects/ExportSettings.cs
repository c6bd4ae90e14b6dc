/*
 * Holds the choice between exporting all records and only those modified since a date, with
 * ComponentModel attributes that group, label and describe both properties for property editors.
 * The constructor sets modified-records mode with a fixed early cut-off. ToString gives a one-line
 * summary of the choice.
 */
using System;
using System.ComponentModel;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Objects
{
    public class ExportSettings
    {
        [Category("Export Settings")]
        [DisplayName("Date Modified")]
        [Description("Used when exporting modified records.")]
        public DateTime DateTimeModified { get; set; }

        [Category("Export Settings")]
        [DisplayName("Export Modified or All Records")]
        [Description("If modified or all records should be exported.")]
        public ExportTypeEnum ExportType { get; set; }

        public ExportSettings()
        {
            this.DateTimeModified = new DateTime(2000, 1, 1);
            this.ExportType = ExportTypeEnum.Modified;
        }

        /// <summary>
        /// Any ExportType other than All or Modified falls through the switch and yields an empty
        /// string; the Modified text formats the date with the current culture's default DateTime
        /// format.
        /// </summary>
        public override string ToString()
        {
            string val = string.Empty;

            switch (this.ExportType)
            {
                case ExportTypeEnum.All:
                    val = "Exporting all records";
                    break;
                case ExportTypeEnum.Modified:
                    val = $"Exporting modified records since {DateTimeModified}";
                    break;
            }

            return val;
        }
    }
}
