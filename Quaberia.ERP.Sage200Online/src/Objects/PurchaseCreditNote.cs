/*
 * Holds a supplier credit note built on BaseTransaction with NominalAnalysisItem lines. It adds
 * document goods, tax and discount values, settlement discount terms, an authorisation flag, a VAT
 * adjustment flag and a tax analysis list. The constructor gives that list an empty start.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Xml.Serialization;
using Quaberia.ERP.Sage200Online.Interfaces;

namespace Quaberia.ERP.Sage200Online.Objects
{
    public class PurchaseCreditNote : BaseTransaction<NominalAnalysisItem>
    {
        public int? supplier_id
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
        /// JsonIgnore stops Json.NET from writing or reading this object, so only supplier_id
        /// travels in JSON. XmlSerializer does not honour JsonIgnore and still handles the
        /// property.
        /// </summary>
        [JsonIgnore]
        public Supplier supplier
        {
            get;
            set;
        }

        public PurchaseCreditNote()
        {
            // Starting from an empty list means tax_analysis_items is never null on a new
            // instance; its elements serialize as tax_analysis_item elements.
            tax_analysis_items = new List<TaxAnalysisItem>();
        }
    }
}
