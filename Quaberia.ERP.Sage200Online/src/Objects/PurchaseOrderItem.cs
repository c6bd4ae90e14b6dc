/*
 * Holds one purchase order line, tied to its order by pop_order_id. It carries a line number and
 * type, item code and description, supplier part reference, tax code, quantities, unit price and
 * discounts, and line totals. It also has twenty analysis codes, with product and warehouse given
 * both as ids and as nested objects. Unlike the header it derives from no base class and declares
 * no interfaces, so it has no GetInternalId. It is the element type of PurchaseOrder.lines.
 */
using System;
using System.Xml.Serialization;
using Quaberia.ERP.Sage200Online.Interfaces;

namespace Quaberia.ERP.Sage200Online.Objects
{
    public class PurchaseOrderItem
    {
        public int? id
        {
            get;
            set;
        }

        public DateTime? date_time_created
        {
            get;
            set;
        }

        public DateTime? date_time_updated
        {
            get;
            set;
        }

        /// <summary>
        /// line_number is nullable and nothing here assigns it, so callers set it and keep it
        /// consistent with the order of the list.
        /// </summary>
        public int? line_number
        {
            get;
            set;
        }

        /// <summary>
        /// This is a nullable enum, so a missing line type stays null instead of taking the enum's
        /// zero value.
        /// </summary>
        public OrderReturnLineTypeEnum? line_type
        {
            get;
            set;
        }

        public int? pop_order_id
        {
            get;
            set;
        }

        public string code
        {
            get;
            set;
        }

        public string description
        {
            get;
            set;
        }

        public string supplier_part_ref
        {
            get;
            set;
        }

        public bool? for_direct_delivery
        {
            get;
            set;
        }

        public bool? show_on_supplier_docs
        {
            get;
            set;
        }

        public ConfirmationIntentTypeEnum? confirmation_intent_type
        {
            get;
            set;
        }

        /// <summary>
        /// tax_code_id and tax_code are independent, and setting one neither fills nor checks the
        /// other. The same holds for product_id with product and for warehouse_id with warehouse.
        /// </summary>
        public int? tax_code_id
        {
            get;
            set;
        }

        public TaxCode tax_code
        {
            get;
            set;
        }

        /// <summary>
        /// The ordered quantity is kept separately from receipt_return_quantity and
        /// invoice_credit_quantity. No code here compares them or derives an outstanding amount.
        /// </summary>
        public decimal? line_quantity
        {
            get;
            set;
        }

        public decimal? receipt_return_quantity
        {
            get;
            set;
        }

        public decimal? invoice_credit_quantity
        {
            get;
            set;
        }

        public string buying_unit_description
        {
            get;
            set;
        }

        /// <summary>
        /// The unit price, percentage discount and value discount are all stored, but this class
        /// does not compute line_total_value or line_tax_value from them.
        /// </summary>
        public decimal? unit_buying_price
        {
            get;
            set;
        }

        public decimal? unit_discount_percent
        {
            get;
            set;
        }

        public decimal? unit_discount_value
        {
            get;
            set;
        }

        public decimal? line_total_value
        {
            get;
            set;
        }

        public decimal? line_tax_value
        {
            get;
            set;
        }

        /// <summary>
        /// There are twenty free-text analysis slots, matching the header's, each null when not
        /// supplied.
        /// </summary>
        public string analysis_code_1
        {
            get;
            set;
        }

        public string analysis_code_2
        {
            get;
            set;
        }

        public string analysis_code_3
        {
            get;
            set;
        }

        public string analysis_code_4
        {
            get;
            set;
        }

        public string analysis_code_5
        {
            get;
            set;
        }

        public string analysis_code_6
        {
            get;
            set;
        }

        public string analysis_code_7
        {
            get;
            set;
        }

        public string analysis_code_8
        {
            get;
            set;
        }

        public string analysis_code_9
        {
            get;
            set;
        }

        public string analysis_code_10
        {
            get;
            set;
        }

        public string analysis_code_11
        {
            get;
            set;
        }

        public string analysis_code_12
        {
            get;
            set;
        }

        public string analysis_code_13
        {
            get;
            set;
        }

        public string analysis_code_14
        {
            get;
            set;
        }

        public string analysis_code_15
        {
            get;
            set;
        }

        public string analysis_code_16
        {
            get;
            set;
        }

        public string analysis_code_17
        {
            get;
            set;
        }

        public string analysis_code_18
        {
            get;
            set;
        }

        public string analysis_code_19
        {
            get;
            set;
        }

        public string analysis_code_20
        {
            get;
            set;
        }

        public int? product_id
        {
            get;
            set;
        }

        /// <summary>
        /// None of the nested objects carry JsonIgnore, so Json.NET serializes them along with
        /// their ids.
        /// </summary>
        public Product product
        {
            get;
            set;
        }

        public int? warehouse_id
        {
            get;
            set;
        }

        public Warehouse warehouse
        {
            get;
            set;
        }
    }
}
