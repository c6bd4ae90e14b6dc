/*
 * Describes one product line on an opportunity, adding ids, flags, pricing and placement to the
 * inherited ProductItem members. Every value-type field except Id and QuantityCancelled is
 * nullable, so an unset value stays distinct from zero or false.
 */
namespace DorteRen
{
    public class OpportunityItem : ProductItem
    {
        public int Id { get; set; }
        public bool? Dropship { get; set; }
        public bool? SpecialOrder { get; set; }
        public int? ForecastDetailId { get; set; }
        public int? TicketId { get; set; }
        public int? ProjectId { get; set; }
        public int? InvoiceId { get; set; }
        public int? SalesOrderId { get; set; }
        public bool? Invoice { get; set; }
        public bool? Taxable { get; set; }
        public bool? Billable { get; set; }
        public decimal? Price { get; set; }
        public decimal? Cost { get; set; }
        public decimal? Quantity { get; set; }
        /// <summary>
        /// Unlike Quantity, this is non-nullable and defaults to 0, so it cannot report an unknown
        /// cancelled count.
        /// </summary>
        public decimal QuantityCancelled { get; set; }
        public int? ItemId { get; set; }
        public string Description { get; set; }
        public string ShortDescription { get; set; }
        public int? OpportunityId { get; set; }
        public string Warehouse { get; set; }
        public string Bin { get; set; }
        public string QuoteNumber { get; set; }
        public string QuoteName { get; set; }
        public int? LocationId { get; set; }
        public int? BusinessUnitId { get; set; }
        public bool? IsPhaseProduct { get; set; }
        /// <summary>
        /// Decimal and nullable, so ordering code must handle null and fractional values.
        /// </summary>
        public decimal? SequenceNumber { get; set; }
        public System.Collections.Generic.List<Component> BundleComponents { get; set; }
    }
}
