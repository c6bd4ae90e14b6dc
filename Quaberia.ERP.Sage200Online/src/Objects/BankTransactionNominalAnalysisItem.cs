/*
 * Nominal line of a bank transaction. It derives from BaseSage200Object but does not implement
 * IHasId, so its GetInternalId returns null.
 */
using System;
using Newtonsoft.Json;

namespace Quaberia.ERP.Sage200Online.Objects
{
    public class BankTransactionNominalAnalysisItem : BaseSage200Object
    {
        public string code { get; set; }
        public string cost_centre { get; set; }
        public string department { get; set; }
        public string narrative { get; set; }
        public decimal? gross_value { get; set; }
        public decimal? goods_value { get; set; }
        public int? tax_code_id { get; set; }
        public decimal? tax_value { get; set; }
        public DateTime? transaction_date { get; set; }
        public string reference { get; set; }

        /// <summary>
        /// Excluded from JSON; only tax_code_id goes out.
        /// </summary>
        [JsonIgnore]
        public TaxCode tax_code { get; set; }
    }
}
