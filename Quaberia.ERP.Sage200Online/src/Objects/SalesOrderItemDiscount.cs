/*
 * Holds the discount or surcharge details attached to one sales order line, which reaches it
 * through SalesOrderItem.discount. It exposes its id and update time through IHasId and
 * IHasDateTimeUpdated.
 */
using Newtonsoft.Json;
using Quaberia.ERP.Sage200Online.Interfaces;
using System;

namespace Quaberia.ERP.Sage200Online.Objects
{
    public class SalesOrderItemDiscount : IHasId, IHasDateTimeUpdated
    {
        public int? id { get; set; }
        /// <summary>
        /// Stores the owning line's id as a plain number, so it does not follow later changes to
        /// that line's id.
        /// </summary>
        public int? sop_order_return_line_id { get; set; }
        public SourceOfPriceTypeEnum? source_of_price_type { get; set; }
        public string discount_name { get; set; }
        public string currency_name { get; set; }
        public PricingTypeEnum? pricing_type { get; set; }
        public FlatRateOrQuantityBreakTypeEnum? flat_rate_or_quantity_break_type { get; set; }
        public decimal? quantity_break_quantity { get; set; }
        public decimal? quantity_break_amount { get; set; }
        public DiscountOrSurchargeTypeEnum? discount_or_surcharge_type { get; set; }
        public decimal? value { get; set; }
        public DateTime? date_time_created { get; set; }
        public DateTime? date_time_updated { get; set; }
    }
}
