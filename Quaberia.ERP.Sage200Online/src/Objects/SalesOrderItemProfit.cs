/*
 * Holds cost and profit figures for one order line; it is used both as
 * SalesOrderItem.profitability and inside the two line lists of SalesOrderProfit. It has id and
 * date_time_updated but declares neither IHasId nor IHasDateTimeUpdated, so code that filters on
 * those interfaces does not pick it up.
 */
using Quaberia.ERP.Sage200Online.Interfaces;
using System;

namespace Quaberia.ERP.Sage200Online.Objects
{
    public class SalesOrderItemProfit
    {
        public int? id { get; set; }
        public int? sop_order_profit_analysis_id { get; set; }
        public int? sop_order_return_line_id { get; set; }
        public string item_code { get; set; }
        public string item_description { get; set; }
        public TraceableTypeEnum? traceable_type { get; set; }
        public OrderReturnLineTypeEnum? line_type { get; set; }
        /// <summary>
        /// Estimated and realised figures are kept as separate fields; none is computed from
        /// another here.
        /// </summary>
        public decimal? estimated_cost_rate { get; set; }
        public decimal? estimated_profit_percent_on_revenue { get; set; }
        public decimal? estimated_profit_percent_on_cost { get; set; }
        public decimal? estimated_profit_value { get; set; }
        public decimal? issue_rate { get; set; }
        public decimal? line_quantity { get; set; }
        public decimal? realised_cost_rate { get; set; }
        public decimal? realised_cost_value { get; set; }
        public decimal? realised_profit_percent_on_revenue { get; set; }
        public decimal? realised_profit_percent_on_cost { get; set; }
        public decimal? realised_profit_value { get; set; }
        public decimal? realised_quantity { get; set; }
        public DateTime? date_time_created { get; set; }
        public DateTime? date_time_updated { get; set; }
    }
}
