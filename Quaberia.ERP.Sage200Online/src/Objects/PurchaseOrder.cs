/*
 * Holds a purchase order header for a supplier: document number and date, discount terms,
 * requested delivery date, twenty analysis codes and status enums. It also carries value subtotals
 * and totals, the originator and creator, nested supplier and delivery address objects, and the
 * order lines. The constructor gives lines an empty start, and GetInternalId identifies the order
 * by document_no. Unlike the purchase transaction classes, supplier here has no JsonIgnore, so
 * Json.NET writes and reads the nested supplier along with supplier_id.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Quaberia.ERP.Sage200Online.Interfaces;
using Newtonsoft.Json;

namespace Quaberia.ERP.Sage200Online.Objects
{
    public class PurchaseOrder : BaseSage200Object, IHasId, IHasDateTimeUpdated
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

        public int? supplier_id
        {
            get;
            set;
        }

        public string document_no
        {
            get;
            set;
        }

        public DateTime? document_date
        {
            get;
            set;
        }

        public string supplier_document_no
        {
            get;
            set;
        }

        public int? settlement_discount_days
        {
            get;
            set;
        }

        /// <summary>
        /// The settlement discount days and percent are separate from document_discount_percent,
        /// and no code here combines them.
        /// </summary>
        public decimal? settlement_discount_percent
        {
            get;
            set;
        }

        public decimal? document_discount_percent
        {
            get;
            set;
        }

        /// <summary>
        /// document_originator_id and document_originator_name further down describe the originator
        /// by id and by name; nothing keeps the two in step.
        /// </summary>
        public int? document_originator_id
        {
            get;
            set;
        }

        public DateTime? requested_delivery_date
        {
            get;
            set;
        }

        /// <summary>
        /// There are twenty free-text analysis slots, each null when not supplied.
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

        /// <summary>
        /// Each element serializes as a line element, and the constructor starts this as an empty
        /// list.
        /// </summary>
        [XmlArrayItem("line")]
        public List<PurchaseOrderItem> lines
        {
            get;
            set;
        }

        /// <summary>
        /// Both status properties are nullable enums, so a status the source leaves out reads as
        /// null rather than the enum's zero value.
        /// </summary>
        public PopDocumentStatusEnum? document_status
        {
            get;
            set;
        }

        public PopAuthorisationStatusEnum? authorisation_status
        {
            get;
            set;
        }

        public decimal? exchange_rate
        {
            get;
            set;
        }

        /// <summary>
        /// Subtotals and totals are stored as received. Nothing here sums the lines or checks that
        /// total_gross_value equals total_net_value plus total_tax_value.
        /// </summary>
        public decimal? subtotal_goods_value
        {
            get;
            set;
        }

        public decimal? subtotal_charges_net_value
        {
            get;
            set;
        }

        public decimal? subtotal_discount_value
        {
            get;
            set;
        }

        public decimal? subtotal_landed_costs_value
        {
            get;
            set;
        }

        public decimal? total_net_value
        {
            get;
            set;
        }

        public decimal? total_tax_value
        {
            get;
            set;
        }

        public decimal? total_gross_value
        {
            get;
            set;
        }

        public string document_originator_name
        {
            get;
            set;
        }

        public int? document_created_by_id
        {
            get;
            set;
        }

        public string document_created_by
        {
            get;
            set;
        }

        /// <summary>
        /// This has no JsonIgnore, so unlike PurchaseInvoice.supplier the nested object is
        /// serialized with the order.
        /// </summary>
        public Supplier supplier
        {
            get;
            set;
        }

        public PurchaseOrderAddress delivery_address
        {
            get;
            set;
        }

        public PurchaseOrder()
        {
            // This makes sure lines is never null on a new instance, so lines can be added
            // straight away.
            lines = new List<PurchaseOrderItem>();
        }

        /// <summary>
        /// This overrides the base identifier with document_no. Two orders with the same document
        /// number therefore share an internal id, and an order without one returns null.
        /// </summary>
        public override string GetInternalId()
        {
            return document_no;
        }
    }
}
