/*
 * Holds a customer invoice built on BaseTransaction with NominalAnalysisItem lines. Its properties
 * match SalesCreditNote's plus due_date, and the constructor likewise gives the tax analysis list
 * an empty start.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Quaberia.ERP.Sage200Online.Interfaces;

namespace Quaberia.ERP.Sage200Online.Objects
{
    public class SalesInvoice : BaseTransaction<NominalAnalysisItem>
    {
        public int? customer_id
        {
            get;
            set;
        }

        /// <summary>
        /// This is nullable, so an invoice without a due date holds null rather than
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
        /// JsonIgnore stops Json.NET from writing or reading the nested customer, so JSON
        /// identifies the customer only through customer_id.
        /// </summary>
        [JsonIgnore]
        public Customer customer
        {
            get;
            set;
        }

        public SalesInvoice()
        {
            // An empty list on construction means tax_analysis_items can be added to without a
            // null check.
            tax_analysis_items = new List<TaxAnalysisItem>();
        }
    }
}
