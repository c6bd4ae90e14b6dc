/*
 * Transfer between two banks given by bank_from_id and bank_to_id, with optional commission and
 * exchange-difference postings. It implements no IHasId and overrides nothing, so the inherited
 * GetInternalId returns null even when urn is set.
 */
using System;
using Newtonsoft.Json;

namespace Quaberia.ERP.Sage200Online.Objects
{
    public class BankTransfer : BaseSage200Object
    {
        public string urn { get; set; }
        public int? bank_from_id { get; set; }
        public int? bank_to_id { get; set; }
        /// <summary>
        /// Unlike the other amounts this is not nullable: it can never be null and reads 0 when
        /// never assigned.
        /// </summary>
        public decimal payment_value { get; set; }
        public string narrative { get; set; }
        public string reference { get; set; }
        public string second_reference { get; set; }
        public DateTime? transaction_date { get; set; }
        public decimal? receipt_value { get; set; }
        public decimal? exchange_rate { get; set; }
        public decimal? commission_value { get; set; }
        public string commission_code { get; set; }
        public string commission_cost_centre { get; set; }
        public string commission_department { get; set; }
        public string commission_payer { get; set; }
        public decimal? payment_to_base_exchange_rate { get; set; }
        public decimal? receipt_to_base_exchange_rate { get; set; }
        public string exchange_difference_code { get; set; }
        public string exchange_difference_cost_centre { get; set; }
        public string exchange_difference_department { get; set; }

        /// <summary>
        /// Both bank objects are skipped in JSON; the two id fields above carry the link.
        /// </summary>
        [JsonIgnore]
        public Bank bank_from { get; set; }
        [JsonIgnore]
        public Bank bank_to { get; set; }
    }
}
