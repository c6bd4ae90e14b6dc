/*
 * Extends Product with stock-control data. It adds reorder level and quantity, location, barcode,
 * supplier part number, weight and measurement unit, and quantity in stock. It also holds last and
 * average cost prices with their stock values and the time cost prices were last updated; every
 * number and date is nullable.
 */
using System;

namespace WeltaFen.SageOne.Api.Objects.Product
{
    public class StockItem : Product
    {
        public double? reorder_level { get; set; }
        public double? reorder_quantity { get; set; }
        public string location { get; set; }
        public string barcode { get; set; }
        public string supplier_part_number { get; set; }
        public double? weight { get; set; }
        public string measurement_unit { get; set; }
        public double? weight_converted { get; set; }
        public double? quantity_in_stock { get; set; }
        public double? last_cost_price { get; set; }
        public double? last_cost_price_stock_value { get; set; }
        public double? average_cost_price { get; set; }
        public double? average_cost_price_stock_value { get; set; }
        public DateTime? cost_price_last_updated { get; set; }
    }
}
