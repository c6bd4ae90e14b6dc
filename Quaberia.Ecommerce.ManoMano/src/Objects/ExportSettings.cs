/*
 * Holds an export task's date filter: which date to filter on, and the created-since and
 * modified-since values, each set to one day before this object was built. The date-filterable
 * export sends the chosen date as a query parameter. After a successful run it moves both dates
 * forward to the latest record dates seen, so the next run continues from there.
 */
using System;
using System.ComponentModel;
using Quaberia.Ecommerce.ManoMano.Enums;

namespace Quaberia.Ecommerce.ManoMano.Objects
{
    public class ExportSettings
    {
        #region Public Properties

        /// <summary>
        /// This format is used only in the ToString summary. The query parameters use their own UTC
        /// format.
        /// </summary>
        private const string DateTimeFormat = "dd/MM/yyyy HH:mm:ss";

        [DisplayName("Created Since")]
        [Description("When the 'Export Type' task setting is set to 'CreatedSince', the task will export records created after this date and time.")]
        public DateTime CreatedSince { get; set; } = DateTime.Now.AddDays(-1);

        [DisplayName("Export Type")]
        [Description("You can use this task setting to filter the records exported from Mano Mano.")]
        public ExportType ExportType { get; set; } = ExportType.ModifiedSince;

        [DisplayName("Modified Since")]
        [Description("When the 'Export Type' task setting is set to 'ModifiedSince', the task will export records where the status has been updated after this date and time.")]
        public DateTime ModifiedSince { get; set; } = DateTime.Now.AddDays(-1);
        #endregion

        #region Public Methods

        public override string ToString()
        {
            switch (this.ExportType)
            {
                case ExportType.CreatedSince:
                    return $"Exporting new records created since {this.CreatedSince.ToString(DateTimeFormat)}";

                case ExportType.ModifiedSince:
                    return $"Exporting records modified since {this.ModifiedSince.ToString(DateTimeFormat)}";

                // Any other ExportType value is described as exporting every record.
                default:
                    return $"Exporting all records.";
            }
        }
        #endregion
    }
}
