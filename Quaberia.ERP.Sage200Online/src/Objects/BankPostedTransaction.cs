/*
 * Describes a bank transaction as posted, with dates, references, cheque values and rates, urn,
 * user, and lists of tax, nominal and trade analysis items. The id and date_time_updated
 * properties satisfy the two implemented interfaces.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using Newtonsoft.Json;

using Quaberia.ERP.Sage200Online.Interfaces;

namespace Quaberia.ERP.Sage200Online.Objects
{
    public class BankPostedTransaction : BaseSage200Object, IHasId, IHasDateTimeUpdated
    {
        public int? id { get; set; }
        public DateTime? date_time_updated { get; set; }
        public int? bank_id { get; set; }
        public string bank_transaction_type { get; set; }
        public string entry_description { get; set; }
        public string reference { get; set; }
        public string second_reference { get; set; }
        public DateTime? transaction_date { get; set; }
        public DateTime? posted_date { get; set; }
        public decimal? cheque_value { get; set; }
        public decimal? cheque_discount_value { get; set; }
        public decimal? cheque_to_account_currency_rate { get; set; }
        public decimal? bank_cheque_to_base_currency_rate { get; set; }
        public int? cheque_currency_id { get; set; }
        public long? urn { get; set; }
        public string user_name { get; set; }
        /// <summary>
        /// XmlArrayItem names each list element in XML, for example one tax_analysis_item element
        /// per entry.
        /// </summary>
        [XmlArrayItem("tax_analysis_item")]
        public List<TaxAnalysisItem> tax_analysis_items { get; set; }
        [XmlArrayItem("nominal_analysis_item")]
        public List<NominalAnalysisItem> nominal_analysis_items { get; set; }
        [XmlArrayItem("trade_item")]
        public List<TradeItem> trade_items { get; set; }
        /// <summary>
        /// Unlike the bank field on BankPayment, this one has no JsonIgnore, so it is read and
        /// written with JSON.
        /// </summary>
        public Bank bank { get; set; }
    }
}
