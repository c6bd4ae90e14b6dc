/*
 * Describes a payment to or from a contact, with the transaction type, payment method, contact,
 * bank account, currency and tax rate each held as an id plus a nested object. Amounts are split
 * into net, tax and total, first in the payment currency and then again in base currency next to
 * an exchange rate. All figures are nullable doubles, so unset amounts stay null instead of
 * reading as zero.
 */
using System;
using System.Xml.Serialization;
using WeltaFen.SageOne.Api.Objects.Transaction;
using WeltaFen.SageOne.Api.Objects.Artefact;
using WeltaFen.SageOne.Api.Objects.Tax;
using WeltaFen.SageOne.Api.Objects.Currency;
using WeltaFen.SageOne.Api.Objects.BankAccount;

namespace WeltaFen.SageOne.Api.Objects.Contact
{
    public class ContactPayment : BaseSageOneFilterableObject
    {
        public DateTime? deleted_at { get; set; }
        public string transaction_type_id { get; set; }
        public TransactionType transaction_type { get; set; }
        public string payment_method_id { get; set; }
        public PaymentMethod payment_method { get; set; }
        public string contact_id { get; set; }
        public Contact contact { get; set; }
        public string bank_account_id { get; set; }
        public BankAccount.BankAccount bank_account { get; set; }
        public DateTime? date { get; set; }
        public double? net_amount { get; set; }
        public double? tax_amount { get; set; }
        public double? total_amount { get; set; }
        public string currency_id { get; set; }
        public Currency.Currency currency { get; set; }
        public double? exchange_rate { get; set; }
        public double? base_currency_net_amount { get; set; }
        public double? base_currency_tax_amount { get; set; }
        public double? base_currency_total_amount { get; set; }
        public double? base_currency_currency_charge { get; set; }
        public string reference { get; set; }

        /// <summary>
        /// In XML each entry is an allocated_artefact element inside the allocated_artefacts
        /// element.
        /// </summary>
        [XmlArrayItem("allocated_artefact")]
        public AllocatedPaymentArtefact[] allocated_artefacts { get; set; }
        public string tax_rate_id { get; set; }
        public TaxRate tax_rate { get; set; }
        public PaymentOnAccount payment_on_account { get; set; }
        public bool? editable { get; set; }
    }
}
