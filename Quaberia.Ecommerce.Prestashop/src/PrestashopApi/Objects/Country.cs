/*
 * Data holder for a country record. Yes/no settings such as active and need_zip_code are Int32
 * values, not bools, and name is a single string rather than a per-language list.
 */
using System;

namespace Quaberia.Ecommerce.Prestashop.PrestashopApi.Objects
{
    public class Country : BaseObject
    {
        public Country() { }
        public Nullable<long> id_zone { get; set; }
        public Nullable<long> id_currency { get; set; }
        public Int32 call_prefix { get; set; }
        public string iso_code { get; set; }
        public Int32 active { get; set; }
        public Int32 contains_states { get; set; }
        public Int32 need_identification_number { get; set; }
        public Int32 need_zip_code { get; set; }
        public string zip_code_format { get; set; }
        public Int32 display_tax_label { get; set; }
        public string name { get; set; }
    }
}
