/*
 * Holds a choice between exporting every record and exporting only records changed since a given
 * moment. The component-model attributes group and label both settings for a property grid, and
 * ToString renders the choice as a one-line summary.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Quaberia.ERP.Sage200Online.Objects
{
    [Serializable]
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

        /// <summary>
        /// Constructor to initialize the export settings
        /// to a default value.
        /// </summary>
        public ExportSettings()
        {
            // DateTime.Today is midnight in local time, so the default cut-off for a new instance
            // is the start of the current day, 00:00:00.
            DateTimeModified = DateTime.Today;
            ExportType = ExportTypeEnum.Modified;
        }

        /// <summary>
        /// Build up a string which details the export type.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            var text = string.Empty;

            // A value that matches neither All nor Modified falls through the switch and returns
            // the empty string. DateTimeModified appears only in the Modified text, where
            // string.Format renders it with the current culture's default date-and-time pattern.
            switch (ExportType)
            {
                case ExportTypeEnum.All:
                    text = "Exporting all records";
                    break;
                case ExportTypeEnum.Modified:
                    text = string.Format("Exporting modified records since {0}", DateTimeModified);
                    break;
            }

            return text;
        }
    }
}
