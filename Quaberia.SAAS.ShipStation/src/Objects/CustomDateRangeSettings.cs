using System;
using Quaberia.Core.Objects;
using Quaberia.SAAS.ShipStation.Helpers;

namespace Quaberia.SAAS.ShipStation.Objects
{
    /// <summary>
    /// Class for settings to export data within a date range.
    /// </summary>
    [Serializable]
    public class CustomDateRangeSettings
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CustomDateRangeSettings" /> class.
        /// </summary>
        public CustomDateRangeSettings()
        {
            // Filtering is off by default, and both bounds start empty.
            DateField = OrderDateFilteringEnum.None;
            FromDate = new QuaberiaObject();
            ToDate = new QuaberiaObject();
        }

        /// <summary>
        /// Gets or sets the date field to filter on.
        /// </summary>
        [System.ComponentModel.DisplayName("Date Field")]
        [System.ComponentModel.Description("Select the date field you want to filter on.")]
        public OrderDateFilteringEnum DateField { get; set; }

        /// <summary>
        /// Gets or sets a from date bound.
        /// </summary>
        [System.ComponentModel.DisplayName("From Date")]
        [System.ComponentModel.Description("Only orders after this date will be exported.")]
        public QuaberiaObject FromDate { get; set; }

        /// <summary>
        /// Gets or sets a to date bound.
        /// </summary>
        [System.ComponentModel.DisplayName("To Date")]
        [System.ComponentModel.Description("Only orders before this date will be exported.")]
        public QuaberiaObject ToDate { get; set; }

        /// <summary>
        /// Method to retrieve start and end date filters.
        /// </summary>
        /// <returns>Tuple with start and end date</returns>
        public (DateTime? DateStart, DateTime? DateEnd) GetDateRange()
        {
            string fromDateString = (string)FromDate;
            string toDateString = (string)ToDate;

            DateTime? dateStart = null;
            DateTime? dateEnd = null;
            // An empty or unparseable bound stays null, which leaves the range open at that end.
            // Parsing uses the current culture.
            if (DateTime.TryParse(fromDateString, out DateTime fromDate))
            {
                // Both bounds are converted with LocalTimeToPst, the same conversion
                // ExportShipments applies to its created date.
                dateStart = DateHelper.LocalTimeToPst(fromDate);
            }

            if (DateTime.TryParse(toDateString, out DateTime toDate))
            {
                dateEnd = DateHelper.LocalTimeToPst(toDate);
            }

            return (dateStart, dateEnd);
        }

        /// <summary>
        /// Returns a text string representing the current settings.
        /// </summary>
        /// <returns>Summary of settings</returns>
        public override string ToString()
        {
            // DateField None reports "Not enabled" even when dates have been entered.
            if (DateField == OrderDateFilteringEnum.None)
            {
                return "Not enabled";
            }
            else
            {
                if (FromDate.HasValue && ToDate.HasValue)
                {
                    return $"Where {DateField} is between {FromDate} and {ToDate}";
                }
                else if (FromDate.HasValue)
                {
                    return $"Where {DateField} is greater than {FromDate}";
                }
                else if (ToDate.HasValue)
                {
                    return $"Where {DateField} is less than {ToDate}";
                }
                else
                {
                    // With a field chosen but no bounds set, the summary prompts for a date
                    // instead of describing a filter.
                    return "Please enter a from or to date to filter on";
                }
            }
        }
    }
}
