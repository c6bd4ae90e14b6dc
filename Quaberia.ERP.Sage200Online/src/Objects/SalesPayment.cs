/*
 * A customer payment against a bank, built on BaseTransaction with nominal analysis items.
 */
using Newtonsoft.Json;

namespace Quaberia.ERP.Sage200Online.Objects
{
    public class SalesPayment : BaseTransaction<NominalAnalysisItem>
    {
        public int? customer_id { get; set; }
        public int? bank_id { get; set; }
        public decimal? cheque_value { get; set; }
        public int? cheque_currency_id { get; set; }
        public decimal? customer_cheque_value { get; set; }
        public decimal? settlement_discount_value { get; set; }
        /// <summary>
        /// JsonIgnore keeps these three objects out of JSON in both directions; only the matching
        /// id fields are sent or read.
        /// </summary>
        [JsonIgnore]
        public Bank bank { get; set; }
        [JsonIgnore]
        public Currency cheque_currency { get; set; }
        [JsonIgnore]
        public Customer customer { get; set; }
    }
}
