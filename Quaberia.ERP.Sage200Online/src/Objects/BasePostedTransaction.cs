/*
 * Abstract posted ledger transaction keyed by id. It holds document and base amounts plus five
 * item lists: tax, nominal, bank, allocation session and allocation history. The constructor fills
 * every list with an empty one, so code that adds items needs no null check unless a list is later
 * replaced with null. It does not override GetInternalId, so the IHasId id, as text, is the update
 * key.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Quaberia.ERP.Sage200Online.Interfaces;

namespace Quaberia.ERP.Sage200Online.Objects
{
    public abstract class BasePostedTransaction : BaseSage200Object, IHasId, IHasDateTimeUpdated
    {
        /// <summary>
        /// No ShouldSerialize method covers these lists, so an empty list is still written: as an
        /// empty element in XML or an empty array in JSON.
        /// </summary>
        public BasePostedTransaction()
        {
            tax_analysis_items = new List<TaxAnalysisItem>();
            nominal_analysis_items = new List<NominalAnalysisItem>();
            bank_items = new List<BankItem>();
            allocation_session_items = new List<AllocationSessionItem>();
            allocation_history_items = new List<AllocationHistoryItem>();
        }

        public int? id { get; set; }
        public DateTime? date_time_updated { get; set; }
        /// <summary>
        /// Nullable, so an unset type stays null rather than taking the enum's first value.
        /// </summary>
        public TraderTransactionTypeEnum? trader_transaction_type { get; set; }
        public string reference { get; set; }
        public string second_reference { get; set; }
        public string queried { get; set; }
        public DateTime? transaction_date { get; set; }
        public DateTime? posted_date { get; set; }
        public DateTime? due_date { get; set; }
        public decimal? document_goods_value { get; set; }
        public decimal? document_gross_value { get; set; }
        public decimal? document_tax_value { get; set; }
        public decimal? document_discount_value { get; set; }
        public decimal? discount_percent { get; set; }
        public decimal? document_tax_discount_value { get; set; }
        public decimal? document_allocated_value { get; set; }
        public decimal? document_outstanding_value { get; set; }
        public decimal? base_goods_value { get; set; }
        public decimal? base_gross_value { get; set; }
        public decimal? base_tax_value { get; set; }
        public decimal? base_discount_value { get; set; }
        public decimal? base_tax_discount_value { get; set; }
        public decimal? base_allocated_value { get; set; }
        public decimal? control_value_in_base_currency { get; set; }
        public decimal? exchange_rate { get; set; }
        public bool? settled_immediately { get; set; }
        public int? discount_days { get; set; }
        /// <summary>
        /// Here urn is an int?, whereas BaseTransaction holds urn as a string.
        /// </summary>
        public int? urn { get; set; }
        public string user_name { get; set; }

        [XmlArrayItem("tax_analysis_item")]
        public List<TaxAnalysisItem> tax_analysis_items { get; set; }
        [XmlArrayItem("nominal_analysis_item")]
        public List<NominalAnalysisItem> nominal_analysis_items { get; set; }
        [XmlArrayItem("bank_item")]
        public List<BankItem> bank_items { get; set; }
        [XmlArrayItem("allocation_session_item")]
        public List<AllocationSessionItem> allocation_session_items { get; set; }
        [XmlArrayItem("allocation_history_item")]
        public List<AllocationHistoryItem> allocation_history_items { get; set; }
    }
}
