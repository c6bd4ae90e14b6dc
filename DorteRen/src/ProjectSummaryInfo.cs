/*
 * Holds project-level scheduled, actual and budget figures. Unlike the phase and ticket summaries,
 * its dates are nullable, so null means not set, while hours default to 0.
 */
namespace DorteRen
{
    public class ProjectSummaryInfo
    {
        public decimal ScheduledHours { get; set; }

        public System.Nullable<System.DateTime> ScheduledStart { get; set; }

        public System.Nullable<System.DateTime> ScheduledEnd { get; set; }

        public decimal ActualHours { get; set; }

        public System.Nullable<System.DateTime> ActualStart { get; set; }

        public System.Nullable<System.DateTime> ActualEnd { get; set; }

        public decimal BudgetHours { get; set; }
    }
}
