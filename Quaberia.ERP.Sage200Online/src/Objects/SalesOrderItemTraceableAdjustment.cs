/*
 * Describes one traceable stock entry that can be chosen against an order line, with its
 * quantities, references, dates, bin and allocation links. It has no id of its own and implements
 * no shared interface.
 */
using System;

namespace Quaberia.ERP.Sage200Online.Objects
{
    public class SalesOrderItemTraceableAdjustment
    {
        public int? traceable_item_id { get; set; }
        public string identification_no { get; set; }
        public decimal? quantity { get; set; }
        /// <summary>
        /// A plain bool, so it defaults to false, while is_allocated and is_selectable below are
        /// nullable and can be left unset.
        /// </summary>
        public bool is_selected { get; set; }
        public decimal? original_quantity { get; set; }
        public decimal? available_quantity { get; set; }
        public decimal? allocation_quantity { get; set; }
        public decimal? despatched_quantity { get; set; }
        public string supplier_reference { get; set; }
        public DateTime? receipt_date { get; set; }
        public SerialAllocatedToWhoTypeEnum? allocated_to_who_type { get; set; }
        public string additional_reference { get; set; }
        public DateTime? sell_by_date { get; set; }
        public DateTime? use_by_date { get; set; }
        public int? traceable_bin_item_id { get; set; }
        public int? bin_item_id { get; set; }
        public string bin_name { get; set; }
        public int? sop_allocation_line_id { get; set; }
        public decimal? sop_allocation_line_quantity { get; set; }
        public int? traceable_allocation_balance_id { get; set; }
        public bool? is_allocated { get; set; }
        public bool? is_selectable { get; set; }
    }
}
