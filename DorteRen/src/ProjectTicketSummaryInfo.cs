/*
 * Holds a ticket's scheduled and actual hours and dates, with no budget hours. Its dates are
 * non-nullable and default to DateTime.MinValue.
 */
namespace DorteRen
{
    public class ProjectTicketSummaryInfo
    {
        public System.DateTime ActualStart { get; set; }

        public System.DateTime ActualEnd { get; set; }

        public decimal ScheduledHours { get; set; }

        public decimal ActualHours { get; set; }

        public System.DateTime ScheduledStart { get; set; }

        public System.DateTime ScheduledEnd { get; set; }
    }
}
