/*
 * Holds the user-editable choice of which records an export covers and the cut-off dates it uses,
 * with attributes that group and label the properties in a property editor. Both dates default to
 * today and the mode defaults to modified records. ToString turns the current choice into a
 * one-line summary.
 */
using System;
using System.ComponentModel;
using Quaberia.Core.Objects;

namespace Quaberia.Ecommerce.Shopify.Objects
{
    [Serializable]
    public class ExportSettings
    {
        /// <summary>
        /// Public constructor sets default values
        /// </summary>
        public ExportSettings()
        {
            DateTimeCreated = DateTime.Today;
            DateTimeModified = DateTime.Today;
            ExportType = ExportTypeEnum.Modified;
        }

        [Category("Export Settings")]
        [DisplayName("Date Created")]
        [Description("Used when exporting new records.")]
        public DateTime DateTimeCreated { get; set; }

        [Category("Export Settings")]
        [DisplayName("Date Modified")]
        [Description("Used when exporting modified records.")]
        public DateTime DateTimeModified { get; set; }

        [Category("Export Settings")]
        [DisplayName("Export Modified, New or All Records")]
        [Description("If modified, new or all records should be exported.")]
        public ExportTypeEnum ExportType { get; set; }

        public override string ToString()
        {
            var display = string.Empty;
            // An ExportType value the switch does not list leaves the summary empty.
            switch (ExportType)
            {
                case ExportTypeEnum.All:
                    display = "Exporting all records";
                    break;
                case ExportTypeEnum.Modified:
                    // DateTime.MinValue, the default for an unset DateTime, is taken as missing
                    // and produces a prompt instead; for example Modified with today's date shows
                    // "Modified records since" followed by that date.
                    display = DateTimeModified != DateTime.MinValue ? $"Modified records since {DateTimeModified}" : "Please enter a valid Date Modified value";
                    break;
                case ExportTypeEnum.New:
                    display = DateTimeCreated != DateTime.MinValue ? $"New records since {DateTimeCreated} " : "Please enter a valid Date Created value";
                    break;
            }
            return display;
        }
    }
}
