/*
 * Holds the one-off part of a forecast line, with no ids; ForecastRevenueInfo pairs it with a
 * RecurringRevenueItem and its own Id and OpportunityId.
 */
namespace DorteRen
{
    public class ForecastItem
    {
        public string ForecastType { get; set; }

        public decimal Cost { get; set; }

        public decimal Revenue { get; set; }

        public bool Included { get; set; }

        public string Description { get; set; }

        public bool Linked { get; set; }

        public string QuoteNumber { get; set; }

        public string QuoteName { get; set; }

        public string Status { get; set; }
    }
}
