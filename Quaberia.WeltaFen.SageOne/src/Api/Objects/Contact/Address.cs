/*
 * Holds one address record as a data object. Each linked entity (bank account, contact, address
 * type, country, country group) appears both as a string id and as a nested object. The date and
 * flag fields are nullable, so a value left unset stays null rather than taking a default.
 */
using System;
using WeltaFen.SageOne.Api.Objects.Country;
using WeltaFen.SageOne.Api.Objects.BankAccount;

namespace WeltaFen.SageOne.Api.Objects.Contact
{
    public class Address : BaseSageOneFilterableObject
    {
        public DateTime? deleted_at { get; set; }
        public string bank_account_id { get; set; }
        public BankAccount.BankAccount bank_account { get; set; }
        public string contact_id { get; set; }
        public Contact contact { get; set; }
        public string address_type_id { get; set; }
        public AddressType address_type { get; set; }
        public string name { get; set; }
        public string address_line_1 { get; set; }
        public string address_line_2 { get; set; }
        public string city { get; set; }
        public string region { get; set; }
        public string postal_code { get; set; }
        public string country_id { get; set; }
        public Country.Country country { get; set; }
        public string country_group_id { get; set; }
        public CountryGroup country_group { get; set; }
        /// <summary>
        /// Nullable, so an address whose main flag was never set can be told apart from one marked
        /// false.
        /// </summary>
        public bool? is_main_address { get; set; }
    }
}
