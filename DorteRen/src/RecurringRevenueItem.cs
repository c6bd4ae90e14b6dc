/*
 * Holds the recurring part of a forecast line. The dates are nullable, and nothing here checks
 * that the end follows the start.
 */
namespace DorteRen
{
    public class RecurringRevenueItem
    {
        public decimal RecurringRevenue { get; set; }

        public decimal RecurringCost { get; set; }

        public string CycleBasis { get; set; }

        public string BillCycle { get; set; }

        public System.Nullable<System.DateTime> RecurringEndDate { get; set; }

        public System.Nullable<System.DateTime> RecurringStartDate { get; set; }
    }
}
