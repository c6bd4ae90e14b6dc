/*
 * Holds a phase's scheduled, actual and budget hours and dates. Its dates are non-nullable, so an
 * unset one reads as DateTime.MinValue.
 */
namespace DorteRen
{
    public class ProjectPhaseSummaryInfo
    {
        public System.DateTime ActualStart { get; set; }

        public System.DateTime ActualEnd { get; set; }

        public decimal ScheduledHours { get; set; }

        public decimal ActualHours { get; set; }

        public decimal BudgetHours { get; set; }

        public System.DateTime ScheduledStart { get; set; }

        public System.DateTime ScheduledEnd { get; set; }
    }
}
