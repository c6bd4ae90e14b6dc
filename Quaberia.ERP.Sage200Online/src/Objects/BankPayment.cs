/*
 * Describes a bank payment transaction. It adds bank, tax, narrative, and cheque currency and
 * value fields to the shared transaction base, whose nominal analysis lines are bank-transaction
 * items.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

using Newtonsoft.Json;

namespace Quaberia.ERP.Sage200Online.Objects
{
    public class BankPayment : BaseTransaction<BankTransactionNominalAnalysisItem>
    {
        public int? bank_id { get; set; }
        public string tax_registration_number { get; set; }
        public int? tax_code_id { get; set; }
        public string narrative { get; set; }
        public int? cheque_currency_id { get; set; }
        public decimal? cheque_exchange_rate { get; set; }
        public decimal? cheque_value { get; set; }
        public decimal? cheque_goods_value { get; set; }
        public decimal? cheque_tax_value { get; set; }
        [XmlArrayItem("bank_charge")]
        public List<BankCharge> bank_charges { get; set; }
        /// <summary>
        /// These related objects are skipped when serialized to JSON, so only the matching id
        /// fields are written.
        /// </summary>
        [JsonIgnore]
        public Bank bank { get; set; }
        [JsonIgnore]
        public TaxCode tax_code { get; set; }
        [JsonIgnore]
        public Currency cheque_currency { get; set; }
    }
}
