/*
 * Holds a customer credit note built on BaseTransaction with NominalAnalysisItem lines, adding
 * document totals, settlement discount terms, a triangular transaction flag and a tax analysis
 * list. Compared with PurchaseCreditNote, it has triangular_transaction in place of
 * vat_adjustment_doc_expected and has no is_authorised.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Xml.Serialization;
using Quaberia.ERP.Sage200Online.Interfaces;

namespace Quaberia.ERP.Sage200Online.Objects
{
    public class SalesCreditNote : BaseTransaction<NominalAnalysisItem>
    {
        public int? customer_id
        {
            get;
            set;
        }

        public bool? settled_immediately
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

        public bool? triangular_transaction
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
        /// Json.NET skips this object and sends only customer_id, while XmlSerializer does not
        /// honour JsonIgnore.
        /// </summary>
        [JsonIgnore]
        public Customer customer
        {
            get;
            set;
        }

        public SalesCreditNote()
        {
            // tax_analysis_items starts as an empty list and is never null on a new instance; its
            // elements serialize as tax_analysis_item elements.
            tax_analysis_items = new List<TaxAnalysisItem>();
        }
    }
}
