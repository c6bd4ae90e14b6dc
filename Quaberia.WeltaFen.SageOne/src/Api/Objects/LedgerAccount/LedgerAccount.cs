/*
 * Data object for a ledger account. It holds the name, display name, nominal code, type and
 * classification as base objects, and a tax rate with a fixed-rate flag. It also carries a set of
 * nullable visibility flags, each able to stay null rather than read as false.
 */
using WeltaFen.SageOne.Api.Objects.Tax;

namespace WeltaFen.SageOne.Api.Objects.LedgerAccount
{
    public class LedgerAccount : BaseSageOneFilterableObject
    {
        public string name { get; set; }
        public string display_name { get; set; }
        public bool? included_in_chart { get; set; }
        /// <summary>
        /// Nullable int, so an account with no nominal code stays null instead of becoming zero.
        /// </summary>
        public int? nominal_code { get; set; }
        public BaseSageOneObject ledger_account_type { get; set; }
        public BaseSageOneObject ledger_account_classifications { get; set; }
        public TaxRate tax_rate { get; set; }
        public bool? fixed_tax_rate { get; set; }
        public bool? visible_in_banking { get; set; }
        public bool? visible_in_expenses { get; set; }
        public bool? visible_in_journals { get; set; }
        public bool? visible_in_other_payments { get; set; }
        public bool? visible_in_other_receipts { get; set; }
        public bool? visible_in_reporting { get; set; }
        public bool? visible_in_sales { get; set; }
        public bool? is_control_account { get; set; }
        public string control_name { get; set; }
    }
}
