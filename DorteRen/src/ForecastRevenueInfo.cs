/*
 * Groups a ForecastItem and a RecurringRevenueItem under one Id and opportunity; both parts stay
 * null until assigned.
 */
namespace DorteRen
{
    public class ForecastRevenueInfo
    {
        public int Id { get; set; }
        public int OpportunityId { get; set; }
        public ForecastItem ForecastItem { get; set; }
        public RecurringRevenueItem RecurringRevenueItem { get; set; }
    }
}
