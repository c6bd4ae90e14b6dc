/*
 * Holds a payment-on-account record as plain settable properties: the contact, date and reference,
 * amounts in the transaction currency and in the base currency, the exchange rate and a status.
 * Only the base-currency outstanding amount has logic of its own.
 */
using System;
using WeltaFen.SageOne.Api.Objects.Invoice;
using WeltaFen.SageOne.Api.Objects.Currency;
using WeltaFen.SageOne.Api.Objects.Contact;

namespace WeltaFen.SageOne.Api.Objects.Transaction
{
    /// <summary>
    /// Unallocated money held for a contact; outstanding_amount is what is still unused of
    /// total_amount.
    /// </summary>
    public class PaymentOnAccount : BaseSageOneFilterableObject
    {
        public string contact_name { get; set; }
        public string contact_reference { get; set; }
        public Contact.Contact contact { get; set; }
        public DateTime? date { get; set; }
        public string reference { get; set; }
        /// <summary>
        /// Amounts are nullable doubles, so an amount that is never set stays null rather than
        /// zero.
        /// </summary>
        public double? net_amount { get; set; }
        public double? tax_amount { get; set; }
        public double? total_amount { get; set; }
        public double? outstanding_amount { get; set; }
        public Currency.Currency currency { get; set; }
        public double? exchange_rate { get; set; }
        public double? base_currency_net_amount { get; set; }
        public double? base_currency_tax_amount { get; set; }
        public double? base_currency_total_amount { get; set; }
        public double? base_currency_outstanding_charge { get; set; }
        /// <summary>
        /// This stores nothing itself and is an alias of base_currency_outstanding_charge, so
        /// writing either one changes both; setting this to 12.5 makes the charge 12.5.
        /// </summary>
        public double? base_currency_outstanding_amount { get { return base_currency_outstanding_charge; } set { base_currency_outstanding_charge = value; } }
        /// <summary>
        /// Status type comes from the Invoice namespace imported above.
        /// </summary>
        public Status status { get; set; }
    }
}
