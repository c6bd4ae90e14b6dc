/*
 * Models a sales order as exchanged with the Sage 200 API: header details, payment and analysis
 * fields, totals and status, plus nested customer, delivery address, profitability and line
 * objects. Almost every value is nullable, so an unset field stays distinct from zero or false.
 * The constructor gives the order an empty line list. GetInternalId overrides the base member to
 * return the document number rather than the numeric id.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Quaberia.ERP.Sage200Online.Interfaces;
using Quaberia.Core.Attributes;
using Newtonsoft.Json;

namespace Quaberia.ERP.Sage200Online.Objects
{
    public class SalesOrder : BaseSage200Object, IHasId, IHasDateTimeUpdated
    {
        public int? id { get; set; }
        public DateTime? date_time_created { get; set; }
        public DateTime? date_time_updated { get; set; }
        public int? customer_id { get; set; }
        public string document_no { get; set; }
        public bool? is_editing { get; set; }
        public bool? is_to_sequence_lines { get; set; }
        public bool? override_on_hold { get; set; }
        public bool? recalculate_prices { get; set; }
        /// <summary>
        /// Unlike the nullable flags around it, this one is a plain bool, so it defaults to false
        /// and cannot express "not set"; a newly built order carries false here.
        /// </summary>
        public bool apply_available_document_discount_percent { get; set; }
        public int? customer_delivery_address_id { get; set; }
        public bool? suppress_warnings { get; set; }
        public CustomerTypeEnum? customer_type { get; set; }
        public DateTime? document_date { get; set; }
        public decimal? exchange_rate { get; set; }
        public string customer_document_no { get; set; }
        public bool? use_invoice_address { get; set; }
        public bool? is_triangulated { get; set; }
        public int? settlement_discount_days { get; set; }
        public decimal? settlement_discount_percent { get; set; }
        public decimal? document_discount_percent { get; set; }
        public string document_created_by { get; set; }
        public DateTime? requested_delivery_date { get; set; }
        public DateTime? promised_delivery_date { get; set; }
        public DateTime? quotation_expiry_date { get; set; }
        public string order_priority { get; set; }
        public bool? payment_with_order { get; set; }
        public string payment_type { get; set; }
        public bool? invoice_payment_with_order_immediately { get; set; }
        public decimal? payment_value { get; set; }
        public string payment_reference { get; set; }
        public int? payment_method_id { get; set; }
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
        public bool? is_draft { get; set; }
        public bool? lock_id { get; set; }
        public SopDocumentStatusEnum? document_status { get; set; }
        public int? currency_id { get; set; }
        public decimal? subtotal_goods_value { get; set; }
        public decimal? subtotal_charge_net_value { get; set; }
        public decimal? subtotal_charge_tax_value { get; set; }
        public decimal? subtotal_discount_value { get; set; }
        public decimal? total_net_value { get; set; }
        public decimal? total_tax_value { get; set; }
        public decimal? total_gross_value { get; set; }
        public bool? is_credit_limit_exceeded { get; set; }
        public bool? available_document_discount_percent { get; set; }
        public string external_reference { get; set; }
        public decimal? payment_declared { get; set; }
        public decimal? payment_undeclared { get; set; }
        public decimal? declared_payment_remaining { get; set; }
        /// <summary>
        /// The constructor leaves these nested objects null and only creates lines up front, so
        /// code reading profitability, customer or delivery_address must handle null.
        /// </summary>
        public SalesOrderProfit profitability { get; set; }
        public Customer customer { get; set; }
        public SalesOrderAddress delivery_address { get; set; }
        /// <summary>
        /// With XmlSerializer, each entry of lines is written and read as an element named line
        /// inside the lines element.
        /// </summary>
        [XmlArrayItem("line")]
        public List<SalesOrderItem> lines { get; set; }

        /// <summary>
        /// Starts lines as an empty list so callers can add lines right away; a deserializer that
        /// assigns lines replaces this list.
        /// </summary>
        public SalesOrder() : base()
        {
            this.lines = new List<SalesOrderItem>();
        }

        /// <summary>
        /// Returns document_no, not id, as the internal identity, and yields null when no document
        /// number is set. Example: id 42 with document_no "SO100" returns "SO100" and ignores 42.
        /// </summary>
        public override string GetInternalId()
        {
            return document_no;
        }
    }
}
