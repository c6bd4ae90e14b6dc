using System;

namespace Quaberia.SAAS.ShipStation.Objects
{
    /// <summary>
    /// Settings for exporting new records and all records.
    /// </summary>
    [Serializable]
    public class ExportNewAllSettings : BaseExportSettings<ExportNewAllEnum>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ExportNewAllSettings" /> class.
        /// </summary>
        public ExportNewAllSettings()
        {
            // DateTime.Today is midnight, so the first New run exports records created since the
            // start of the current day.
            DateTimeCreated = DateTime.Today;
            ExportType = ExportNewAllEnum.New;
        }

        /// <summary>
        /// Gets or sets datetime to be used when exporting new records.
        /// </summary>
        [System.ComponentModel.Category("Export Settings")]
        [System.ComponentModel.DisplayName("Date Created")]
        [System.ComponentModel.Description("Used when exporting new records.")]
        public DateTime DateTimeCreated { get; set; }

        /// <inheritdoc />
        [System.ComponentModel.Category("Export Settings")]
        [System.ComponentModel.DisplayName("Export New or All Records")]
        [System.ComponentModel.Description("If new or all records should be exported.")]
        public override ExportNewAllEnum ExportType { get; set; }

        /// <summary>
        /// Gets the sentence describing the current setting values.
        /// </summary>
        /// <returns>A human readable sentence about the settings</returns>
        public override string ToString()
        {
            string description = string.Empty;
            switch (ExportType)
            {
                case ExportNewAllEnum.New:
                    // DateTime.MinValue is treated as unset, and the summary prompts for a date
                    // instead of showing one.
                    description = (DateTimeCreated != DateTime.MinValue) ? $"New records since {DateTimeCreated}" : $"Please enter a valid Date Created value";
                    break;
                case ExportNewAllEnum.All:
                    description = "Exporting all records";
                    break;
            }

            return description;
        }
    }
}
