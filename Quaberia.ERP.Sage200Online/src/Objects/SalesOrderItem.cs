/*
 * Models one line of a sales order: reference ids next to the resolved product, warehouse and tax
 * code objects, line quantities with a parallel stock_unit_ set, statuses, pricing and discounts,
 * delivery and document options, analysis codes, and optional discount, profitability and
 * traceable adjustment details. It stands alone rather than deriving from BaseSage200Object, so it
 * has no GetInternalId of its own.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Quaberia.ERP.Sage200Online.Interfaces;
using Quaberia.Core.Attributes;

namespace Quaberia.ERP.Sage200Online.Objects
{
    public class SalesOrderItem : IHasId, IHasDateTimeUpdated
    {
        public int? id { get; set; }
        public DateTime? date_time_created { get; set; }
        public DateTime? date_time_updated { get; set; }
        /// <summary>
        /// Set independently of the SalesOrder whose lines list holds this item; neither side
        /// updates the other.
        /// </summary>
        public int? sop_order_id { get; set; }
        public OrderReturnLineTypeEnum? line_type { get; set; }
        /// <summary>
        /// Product, warehouse and tax_code each appear twice, as an id and as an object. The class
        /// does not keep each pair in step, and none of them carries JsonIgnore, so both forms are
        /// serialized.
        /// </summary>
        public int? product_id { get; set; }
        public Product product { get; set; }
        public int? warehouse_id { get; set; }
        public Warehouse warehouse { get; set; }
        public bool? create_cancelled_line { get; set; }
        public bool? is_to_split_line { get; set; }
        public string code { get; set; }
        public bool? use_description { get; set; }
        public string description { get; set; }
        /// <summary>
        /// Most of these quantities have a stock_unit_ counterpart below; this class holds no
        /// conversion logic, so the two sets are only as consistent as the values supplied.
        /// </summary>
        public decimal? line_quantity { get; set; }
        public decimal? to_allocate_quantity { get; set; }
        public int? line_number { get; set; }
        public int? tax_code_id { get; set; }
        public TaxCode tax_code { get; set; }
        public string nominal_reference { get; set; }
        public string nominal_cost_centre { get; set; }
        public string nominal_department { get; set; }
        public decimal? allocated_quantity { get; set; }
        public decimal? available_for_despatch { get; set; }
        public decimal? despatch_receipt_quantity { get; set; }
        public decimal? invoice_credit_quantity { get; set; }
        public decimal? posted_invoice_credit_quantity { get; set; }
        public decimal? stock_unit_line_quantity { get; set; }
        public decimal? stock_unit_to_allocate_quantity { get; set; }
        public decimal? stock_unit_allocated_quantity { get; set; }
        public decimal? stock_unit_available_quantity { get; set; }
        public decimal? stock_unit_available_for_despatch { get; set; }
        public decimal? stock_unit_despatch_receipt_quantity { get; set; }
        public decimal? stock_unit_invoice_credit_quantity { get; set; }
        public decimal? stock_unit_posted_invoice_credit_quantity { get; set; }
        /// <summary>
        /// Three separate values track allocation, despatch or receipt, and invoice or credit
        /// progress, all using LineStatusEnum.
        /// </summary>
        public LineStatusEnum? allocation_status { get; set; }
        public LineStatusEnum? despatch_receipt_status { get; set; }
        public LineStatusEnum? invoice_credit_status { get; set; }
        public int? selling_unit_id { get; set; }
        public string selling_unit_description { get; set; }
        /// <summary>
        /// Unit price, discount and discounted price are stored side by side; none of them is
        /// derived from another inside this class.
        /// </summary>
        public decimal? selling_unit_price { get; set; }
        public bool? selling_unit_price_overridden { get; set; }
        public int? pricing_unit_id { get; set; }
        public string pricing_unit_description { get; set; }
        public decimal? line_unit_precision { get; set; }
        public decimal? stock_unit_precision { get; set; }
        public decimal? selling_unit_multiple { get; set; }
        public decimal? stock_unit_multiple { get; set; }
        public decimal? unit_discount_percent { get; set; }
        public bool? discount_percent_specified { get; set; }
        public decimal? unit_discount_value { get; set; }
        public bool? unit_discount_overridden { get; set; }
        public decimal? discounted_unit_price { get; set; }
        public decimal? cost_price { get; set; }
        public bool? retain_manual_prices { get; set; }
        public FulfilmentMethodEnum? fulfilment_method { get; set; }
        public SopConfirmationIntentTypeEnum? confirmation_intent_type { get; set; }
        public bool? mark_as_preferred { get; set; }
        public decimal? line_tax_value { get; set; }
        public decimal? line_total_value { get; set; }
        public DateTime? requested_delivery_date { get; set; }
        public DateTime? promised_delivery_date { get; set; }
        public string picking_list_comment { get; set; }
        public string despatch_note_comment { get; set; }
        public bool? show_on_customer_docs { get; set; }
        public SopShowOnPickingListEnum? show_on_picking_list_type { get; set; }
        public bool? has_pop_order { get; set; }
        public BackToBackStatusEnum? back_to_back_status { get; set; }
        public bool? is_complete { get; set; }
        public bool? is_line_deletable { get; set; }
        public string analysis_code_1 { get; set; }
        public string analysis_code_2 { get; set; }
        public string analysis_code_3 { get; set; }
        public string analysis_code_4 { get; set; }
        public string analysis_code_5 { get; set; }
        public string analysis_code_6 { get; set; }
        public string analysis_code_7 { get; set; }
        public string analysis_code_8 { get; set; }
        public string analysis_code_9 { get; set; }
        public string analysis_code_10 { get; set; }
        public string analysis_code_11 { get; set; }
        public string analysis_code_12 { get; set; }
        public string analysis_code_13 { get; set; }
        public string analysis_code_14 { get; set; }
        public string analysis_code_15 { get; set; }
        public string analysis_code_16 { get; set; }
        public string analysis_code_17 { get; set; }
        public string analysis_code_18 { get; set; }
        public string analysis_code_19 { get; set; }
        public string analysis_code_20 { get; set; }
        /// <summary>
        /// Both objects stay null unless supplied. Profitability uses the same type that
        /// SalesOrderProfit keeps in its per-line lists.
        /// </summary>
        public SalesOrderItemDiscount discount { get; set; }
        public SalesOrderItemProfit profitability { get; set; }
        /// <summary>
        /// Unlike SalesOrder.lines, this list is not created up front, so it is null until
        /// assigned. With XmlSerializer, each entry is named traceable_adjustment_item.
        /// </summary>
        [XmlArrayItem("traceable_adjustment_item")]
        public List<SalesOrderItemTraceableAdjustment> traceable_adjustment_items { get; set; }
        public bool? is_to_delete { get; set; }
    }
}
