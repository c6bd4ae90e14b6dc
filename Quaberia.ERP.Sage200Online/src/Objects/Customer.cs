/*
 * Customer account built on BaseTrader with the customer contact, address and contact-value types,
 * adding head office, billing, discount and pricing fields.
 */
using System;
using Quaberia.ERP.Sage200Online.Interfaces;

namespace Quaberia.ERP.Sage200Online.Objects
{
    /// <summary>
    /// Inherits the GetInternalId that returns reference, so updates for a customer are keyed by
    /// reference rather than id; it also inherits the default-contact name helpers.
    /// </summary>
    public class Customer : BaseTrader<CustomerContact, CustomerAddress, CustomerEmail, CustomerTelephone, CustomerMobile, CustomerFax, CustomerWebsite>
    {
        public string duns_code { get; set; }
        public int? finance_charge_id { get; set; }
        public string office_type { get; set; }
        public int? associated_head_office_id { get; set; }
        public bool? produce_statements_for_customer { get; set; }
        public bool? is_head_office_with_branches { get; set; }
        public bool? use_consolidated_billing { get; set; }
        public bool? use_tax_code_as_default { get; set; }
        public decimal? invoice_discount_percent { get; set; }
        public decimal? invoice_line_discount_percent { get; set; }
        public int? customer_discount_group_id { get; set; }
        public int? order_value_discount_id { get; set; }
        public int? price_band_id { get; set; }
        public int? average_time_to_pay { get; set; }
        public decimal? value_of_current_orders_in_sop { get; set; }
        public DateTime? date_finance_charge_last_run { get; set; }
    }
}
