/*
 * Bank receipt transaction whose nominal lines are BankTransactionNominalAnalysisItem. From
 * BaseTransaction it takes a GetInternalId that returns urn, and nominal items are left out of
 * serialization while the list is empty.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace Quaberia.ERP.Sage200Online.Objects
{
    public class BankReceipt : BaseTransaction<BankTransactionNominalAnalysisItem>
    {
        public int? bank_id { get; set; }
        public string tax_registration_number { get; set; }
        public string narrative { get; set; }
        public int? cheque_currency_id { get; set; }
        public decimal? cheque_exchange_rate { get; set; }
        public int? tax_code_id { get; set; }
        public decimal? cheque_value { get; set; }
        public decimal? cheque_goods_value { get; set; }
        public decimal? cheque_tax_value { get; set; }
        /// <summary>
        /// Not initialized here, so it stays null until set; each charge is written as a
        /// bank_charge element in XML.
        /// </summary>
        [XmlArrayItem("bank_charge")]
        public List<BankCharge> bank_charges { get; set; }

        /// <summary>
        /// The three linked objects are kept out of JSON, which carries only the matching id
        /// fields.
        /// </summary>
        [JsonIgnore]
        public Bank bank { get; set; }
        [JsonIgnore]
        public TaxCode tax_code { get; set; }
        [JsonIgnore]
        public Currency cheque_currency { get; set; }
    }
}
