/*
 * Plain data holder for one bank entry, with bank code and name, entry type, reference, cheque
 * value, statement date and page, and urn; the value fields are nullable.
 */
using System;

using Newtonsoft.Json;

namespace Quaberia.ERP.Sage200Online.Objects
{
    public class BankItem : BaseSage200Object
    {
        public string bank_code { get; set; }
        public string name { get; set; }
        public string bank_entry_type { get; set; }
        public string reference { get; set; }
        public decimal? cheque_value { get; set; }
        public DateTime? statement_date { get; set; }
        public int? statement_page_number { get; set; }
        public int? urn { get; set; }
    }
}
