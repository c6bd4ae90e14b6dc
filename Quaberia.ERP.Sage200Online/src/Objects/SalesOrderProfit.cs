/*
 * Holds order-level cost and profit figures and splits the per-line figures into two lists of
 * SalesOrderItemProfit, one for stock item lines and one for other lines. It is reached through
 * SalesOrder.profitability.
 */
using Quaberia.ERP.Sage200Online.Interfaces;
using System;
using System.Collections.Generic;

namespace Quaberia.ERP.Sage200Online.Objects
{
    public class SalesOrderProfit : IHasId, IHasDateTimeUpdated
    {
        public int? id { get; set; }
        public int? sop_order_return_id { get; set; }
        public decimal? estimated_cost_value { get; set; }
        public decimal? estimated_profit_percent_on_revenue { get; set; }
        public decimal? estimated_profit_percent_on_cost { get; set; }
        public decimal? estimated_profit_value { get; set; }
        public decimal? issue_value { get; set; }
        public decimal? realised_cost_value { get; set; }
        public decimal? realised_issue_value { get; set; }
        public decimal? realised_profit_percent_on_revenue { get; set; }
        public decimal? realised_profit_percent_on_cost { get; set; }
        public decimal? realised_profit_value { get; set; }
        public bool? simple_profit_calculation_only { get; set; }
        /// <summary>
        /// Neither list is created here, so both are null until a payload or caller assigns them;
        /// check before iterating.
        /// </summary>
        public List<SalesOrderItemProfit> stock_item_order_lines { get; set; }
        public List<SalesOrderItemProfit> other_order_lines { get; set; }
        public DateTime? date_time_created { get; set; }
        public DateTime? date_time_updated { get; set; }
    }
}
