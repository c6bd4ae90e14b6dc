/*
 * A customer receipt into a bank, shaped like SalesPayment but with bank and cheque exchange rates
 * added.
 */
using Newtonsoft.Json;

namespace Quaberia.ERP.Sage200Online.Objects
{
    public class SalesReceipt : BaseTransaction<NominalAnalysisItem>
    {
        public int? customer_id { get; set; }
        public int? bank_id { get; set; }
        public decimal? cheque_value { get; set; }
        public int? cheque_currency_id { get; set; }
        public decimal? customer_cheque_value { get; set; }
        public decimal? bank_exchange_rate { get; set; }
        public decimal? cheque_exchange_rate { get; set; }
        public decimal? settlement_discount_value { get; set; }
        /// <summary>
        /// JsonIgnore keeps these three objects out of JSON in both directions, so they stay null
        /// after deserializing unless set separately.
        /// </summary>
        [JsonIgnore]
        public Bank bank { get; set; }
        [JsonIgnore]
        public Currency cheque_currency { get; set; }
        [JsonIgnore]
        public Customer customer { get; set; }
    }
}
