/*
 * One tax analysis row with goods, discount and tax amounts for a tax code.
 */
using Quaberia.ERP.Sage200Online.Interfaces;
using Newtonsoft.Json;

namespace Quaberia.ERP.Sage200Online.Objects
{
    public class TaxAnalysisItem : BaseSage200Object
    {
        public int? id { get; set; }
        public int? code { get; set; }
        public string name { get; set; }
        public string entry_type { get; set; }
        public decimal? goods_amount { get; set; }
        public decimal? discount_amount { get; set; }
        public decimal? tax_amount { get; set; }
        public decimal? tax_discount_amount { get; set; }
        /// <summary>
        /// JsonIgnore keeps the TaxCode object out of JSON, so only the numeric code is exchanged.
        /// </summary>
        [JsonIgnore]
        public TaxCode tax_code { get; set; }
    }
}
