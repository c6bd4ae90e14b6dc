/*
 * Stock levels and quantities for one product in one warehouse, with both the ids and the resolved
 * objects.
 */
using Quaberia.ERP.Sage200Online.Interfaces;
using System;

namespace Quaberia.ERP.Sage200Online.Objects
{
    public class WarehouseHolding : BaseSage200Object, IHasId, IHasDateTimeUpdated
    {
        public int? id { get; set; }
        public int? warehouse_id { get; set; }
        public int? product_id { get; set; }
        public decimal? reorder_level { get; set; }
        public decimal? minimum_level { get; set; }
        public decimal? maximum_level { get; set; }
        /// <summary>
        /// Stock and allocated quantities are stored as given; this class does not sum the three
        /// allocation fields into quantity_allocated.
        /// </summary>
        public decimal? confirmed_qty_in_stock { get; set; }
        public decimal? unconfirmed_qty_in_stock { get; set; }
        public decimal? quantity_in_stock { get; set; }
        public decimal? quantity_allocated_stock { get; set; }
        public decimal? quantity_allocated_sop { get; set; }
        public decimal? quantity_allocated_bom { get; set; }
        public decimal? quantity_allocated { get; set; }
        /// <summary>
        /// Neither object has JsonIgnore, unlike the references in SalesPayment, so both are
        /// serialized next to their ids.
        /// </summary>
        public Warehouse warehouse { get; set; }
        public Product product { get; set; }
        public DateTime? date_time_updated { get; set; }
    }
}
