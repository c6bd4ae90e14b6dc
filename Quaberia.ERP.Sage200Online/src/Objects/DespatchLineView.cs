/*
 * Holds one despatch line joined with its sales order line, order, customer, product and warehouse
 * as a single flat row, with each column named after its source table and field. It derives from
 * BaseSage200Object, declares IHasDateTimeUpdated alongside its date_time_updated property, and
 * has no behaviour of its own.
 */
using System;

namespace Quaberia.ERP.Sage200Online.Objects
{
    public class DespatchLineView : BaseSage200Object, Interfaces.IHasDateTimeUpdated
    {
        public int? sop_despatch_line_id { get; set; }
        public decimal? sop_despatch_line_quantity { get; set; }
        public int? sop_despatch_id { get; set; }
        public string sop_despatch_document_no { get; set; }
        public DateTime? sop_despatch_date { get; set; }
        public string sop_despatch_user_name { get; set; }
        public int? sop_order_line_id { get; set; }
        public int? sop_order_line_print_sequence_number { get; set; }
        public decimal? sop_order_line_quantity { get; set; }
        /// <summary>
        /// sop_order_line_quantity, this figure and sop_despatch_line_quantity are only stored side
        /// by side. The class does no arithmetic between them, so callers must work out any
        /// outstanding quantity themselves.
        /// </summary>
        public decimal? sop_order_line_despatch_quantity { get; set; }
        public int? sop_order_id { get; set; }
        public string sop_order_document_no { get; set; }
        public DateTime? sop_order_document_date { get; set; }
        public int? sop_order_document_status_type { get; set; }
        public string sop_order_customer_document_no { get; set; }
        public int? customer_id { get; set; }
        public string customer_reference { get; set; }
        public string customer_name { get; set; }
        public int? product_id { get; set; }
        public string product_code { get; set; }
        public string product_name { get; set; }
        /// <summary>
        /// Unlike every other id here, warehouse_holding_id and warehouse_id are plain int, so when
        /// the source leaves them out they read as 0 rather than null.
        /// </summary>
        public int warehouse_holding_id { get; set; }
        public int warehouse_id { get; set; }
        public string warehouse_name { get; set; }
        public DateTime? date_time_updated { get; set; }
    }
}
