/*
 * Holds a supplier invoice built on BaseTransaction with NominalAnalysisItem lines. Its properties
 * match PurchaseCreditNote's apart from the extra due_date, and the constructor likewise gives the
 * tax analysis list an empty start.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Quaberia.ERP.Sage200Online.Interfaces;

namespace Quaberia.ERP.Sage200Online.Objects
{
    public class PurchaseInvoice : BaseTransaction<NominalAnalysisItem>
    {
        public int? supplier_id
        {
            get;
            set;
        }

        /// <summary>
        /// This is nullable, so an invoice with no due date holds null rather than
        /// DateTime.MinValue.
        /// </summary>
        public DateTime? due_date
        {
            get;
            set;
        }

        public bool? settled_immediately
        {
            get;
            set;
        }

        public bool? vat_adjustment_doc_expected
        {
            get;
            set;
        }

        public decimal? document_goods_value
        {
            get;
            set;
        }

        public decimal? document_tax_value
        {
            get;
            set;
        }

        public decimal? document_discount_value
        {
            get;
            set;
        }

        public decimal? document_tax_discount_value
        {
            get;
            set;
        }

        public decimal? discount_percent
        {
            get;
            set;
        }

        public int? discount_days
        {
            get;
            set;
        }

        public bool? is_authorised
        {
            get;
            set;
        }

        [XmlArrayItem("tax_analysis_item")]
        public List<TaxAnalysisItem> tax_analysis_items
        {
            get;
            set;
        }

        /// <summary>
        /// Json.NET skips this object because of JsonIgnore, so JSON identifies the supplier only
        /// through supplier_id. XmlSerializer does not honour that attribute and still includes it.
        /// </summary>
        [JsonIgnore]
        public Supplier supplier
        {
            get;
            set;
        }

        public PurchaseInvoice()
        {
            // tax_analysis_items starts empty and is never null on a new instance, so items can be
            // added without a null check.
            tax_analysis_items = new List<TaxAnalysisItem>();
        }
    }
}
