/*
 * Currency record with symbol, rates, base and euro flags and a linked ISO code. An attribute
 * gives it the plural name "Currencies", and its update key is the id as text.
 */
using System;
using Quaberia.ERP.Sage200Online.Interfaces;

namespace Quaberia.ERP.Sage200Online.Objects
{
    [PluralName("Currencies")]
    public class Currency : BaseSage200Object, IHasId, IHasDateTimeUpdated
    {
        public int? id { get; set; }
        public DateTime? date_time_updated { get; set; }
        public string symbol { get; set; }
        public string name { get; set; }
        public decimal? core_currency_rate { get; set; }
        public decimal? euro_currency_rate { get; set; }
        public int? currency_iso_code_id { get; set; }
        public bool? is_base_currency { get; set; }
        public bool? is_euro_currency { get; set; }
        public CurrencyIsoCode currency_iso_code { get; set; }
    }
}
