/*
 * Carries one forecast line for an opportunity as a flat record: the fields of ForecastItem and of
 * RecurringRevenueItem, plus Id, OpportunityId and two totals. Nothing here copies values between
 * these shapes.
 */
namespace DorteRen
{
    public class ForecastDetail
    {
        public int Id { get; set; }

        public int OpportunityId { get; set; }

        public string ForecastType { get; set; }

        public decimal Cost { get; set; }

        public decimal Revenue { get; set; }

        public bool Included { get; set; }

        public string Description { get; set; }

        public string CycleBasis { get; set; }

        public string BillCycle { get; set; }

        public System.Nullable<System.DateTime> RecurringEndDate { get; set; }

        public System.Nullable<System.DateTime> RecurringStartDate { get; set; }

        public decimal RecurringCost { get; set; }

        public decimal RecurringRevenue { get; set; }

        public bool Linked { get; set; }

        public string QuoteNumber { get; set; }

        public string QuoteName { get; set; }

        public string Status { get; set; }

        /// <summary>
        /// The two totals are set independently; nothing here derives them from RecurringRevenue,
        /// RecurringCost or the date range.
        /// </summary>
        public decimal TotalRecurringRevenue { get; set; }
        public decimal TotalRecurringCost { get; set; }

    }
}
