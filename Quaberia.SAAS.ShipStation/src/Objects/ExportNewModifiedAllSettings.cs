using System;
using Quaberia.Core.Objects;

namespace Quaberia.SAAS.ShipStation.Objects
{
    /// <summary>
    /// Settings for exporting modified, new, and all records.
    /// </summary>
    [Serializable]
    public class ExportNewModifiedAllSettings : BaseExportSettings<ExportTypeEnum>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ExportNewModifiedAllSettings" /> class.
        /// </summary>
        public ExportNewModifiedAllSettings()
        {
            // Both dates default to midnight today, and Modified is the default mode, so a fresh
            // task exports today's changes.
            DateTimeModified = DateTime.Today;
            DateTimeCreated = DateTime.Today;
            ExportType = ExportTypeEnum.Modified;
        }

        /// <summary>
        /// Gets or sets datetime to be used when exporting modified records.
        /// </summary>
        [System.ComponentModel.Category("Export Settings")]
        [System.ComponentModel.DisplayName("Date Modified")]
        [System.ComponentModel.Description("Used when exporting modified records.")]
        public DateTime DateTimeModified { get; set; }

        /// <summary>
        /// Gets or sets datetime to be used when exporting new records.
        /// </summary>
        [System.ComponentModel.Category("Export Settings")]
        [System.ComponentModel.DisplayName("Date Created")]
        [System.ComponentModel.Description("Used when exporting new records.")]
        public DateTime DateTimeCreated { get; set; }

        /// <inheritdoc />
        [System.ComponentModel.Category("Export Settings")]
        [System.ComponentModel.DisplayName("Export Modified, New or All Records")]
        [System.ComponentModel.Description("If modified, new or all records should be exported.")]
        public override ExportTypeEnum ExportType { get; set; }

        /// <summary>
        /// Gets the sentence describing the current setting values.
        /// </summary>
        /// <returns>A human readable sentence about the settings</returns>
        public override string ToString()
        {
            string description = string.Empty;
            switch (ExportType)
            {
                case ExportTypeEnum.Modified:
                    // DateTime.MinValue counts as unset for either date. Only the date that
                    // matches ExportType is checked and shown.
                    description = (DateTimeModified != DateTime.MinValue) ? $"Modified records since {DateTimeModified}" : $"Please enter a valid Date Modified value";
                    break;
                case ExportTypeEnum.New:
                    description = (DateTimeCreated != DateTime.MinValue) ? $"New records since {DateTimeCreated}" : $"Please enter a valid Date Created value";
                    break;
                case ExportTypeEnum.All:
                    description = "Exporting all records";
                    break;
            }

            return description;
        }
    }
}
