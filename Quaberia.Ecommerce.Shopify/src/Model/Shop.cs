/*
 * Models a shop's settings as returned by the Shopify API, mapping each property to a snake_case
 * JSON key and a hyphenated XML element, and is read through ShopResponse, whose Value returns it.
 * It derives straight from BaseShopifyObject and declares its own CreatedAt and UpdatedAt instead
 * of inheriting them from BaseDateFilterableObject, so it is not a BaseDateFilterableObject. Flags
 * are mostly bool? and stay null when absent.
 */
using System;
using Newtonsoft.Json;
using System.Xml.Serialization;

namespace Quaberia.Ecommerce.Shopify.Model
{
    [Serializable]
    public class Shop : BaseShopifyObject
    {
        /// <summary>
        /// Address parts are plain strings with no format checks; Province, ProvinceCode and Zip
        /// further down complete the address.
        /// </summary>
        [JsonProperty("address1")]
        [XmlElement("address1")]
        public string Address1 { get; set; }

        [JsonProperty("address2")]
        [XmlElement("address2")]
        public string Address2 { get; set; }

        [JsonProperty("checkout_api_supported")]
        [XmlElement("checkout-api-supported")]
        public bool? CheckoutApiSupported { get; set; }

        [JsonProperty("city")]
        [XmlElement("city")]
        public string City { get; set; }

        [JsonProperty("country")]
        [XmlElement("country")]
        public string Country { get; set; }

        /// <summary>
        /// Country, CountryCode and CountryName are three separate keys stored as given; none is
        /// derived from another.
        /// </summary>
        [JsonProperty("country_code")]
        [XmlElement("country-code")]
        public string CountryCode { get; set; }

        [JsonProperty("country_name")]
        [XmlElement("country-name")]
        public string CountryName { get; set; }

        /// <summary>
        /// CountyTaxes is nullable like the other flags; null means the payload left it out, not
        /// that county taxes are off.
        /// </summary>
        [JsonProperty("county_taxes")]
        [XmlElement("county-taxes")]
        public bool? CountyTaxes { get; set; }

        [JsonProperty("created_at")]
        [XmlElement("created-at")]
        public DateTime? CreatedAt { get; set; }

        [JsonProperty("customer_email")]
        [XmlElement("customer-email")]
        public string CustomerEmail { get; set; }

        [JsonProperty("currency")]
        [XmlElement("currency")]
        public string Currency { get; set; }

        [JsonProperty("domain")]
        [XmlElement("domain")]
        public string Domain { get; set; }

        /// <summary>
        /// XmlArrayItem gives each code its own currency element inside
        /// enabled-presentment-currencies, matching the element name of the single Currency
        /// property above.
        /// </summary>
        [JsonProperty("enabled_presentment_currencies")]
        [XmlArray("enabled-presentment-currencies")]
        [XmlArrayItem("currency")]
        public string[] EnabledPresentmentCurrencies { get; set; }

        [JsonProperty("eligible_for_card_reader_giveaway")]
        [XmlElement("eligible-for-card-reader-giveaway")]
        public bool? EligibleForCardReaderGiveaway { get; set; }

        [JsonProperty("eligible_for_payments")]
        [XmlElement("eligible-for-payments")]
        public bool? EligibleForPayments { get; set; }

        [JsonProperty("email")]
        [XmlElement("email")]
        public string Email { get; set; }

        [JsonProperty("google_apps_domain")]
        [XmlElement("google-apps-domain")]
        public string GoogleAppsDomain { get; set; }

        [JsonProperty("google_apps_login_enabled")]
        [XmlElement("google-apps-login-enabled")]
        public bool? GoogleAppsLoginEnabled { get; set; }

        [JsonProperty("has_discounts")]
        [XmlElement("has-discounts")]
        public bool? HasDiscounts { get; set; }

        [JsonProperty("has_gift_cards")]
        [XmlElement("has-gift-cards")]
        public bool? HasGiftCards { get; set; }

        [JsonProperty("has_storefront")]
        [XmlElement("has-storefront")]
        public bool? HasStorefront { get; set; }

        /// <summary>
        /// IanaTimezone and Timezone are separate strings; neither is parsed into a TimeZoneInfo.
        /// </summary>
        [JsonProperty("iana_timezone")]
        [XmlElement("iana-timezone")]
        public string IanaTimezone { get; set; }

        /// <summary>
        /// Latitude and Longitude are strings, so coordinates are kept as text and callers must
        /// parse them before doing arithmetic.
        /// </summary>
        [JsonProperty("latitude")]
        [XmlElement("latitude")]
        public string Latitude { get; set; }

        [JsonProperty("longitude")]
        [XmlElement("longitude")]
        public string Longitude { get; set; }

        /// <summary>
        /// The four money format strings are kept verbatim; the class never formats any amount with
        /// them.
        /// </summary>
        [JsonProperty("money_format")]
        [XmlElement("money-format")]
        public string MoneyFormat { get; set; }

        [JsonProperty("money_in_emails_format")]
        [XmlElement("money-in-emails-format")]
        public string MoneyInEmailsFormat { get; set; }

        [JsonProperty("money_with_currency_format")]
        [XmlElement("money-with-currency-format")]
        public string MoneyWithCurrencyFormat { get; set; }

        [JsonProperty("money_with_currency_in_emails_format")]
        [XmlElement("money-with-currency-in-emails-format")]
        public string MoneyWithCurrencyInEmailsFormat { get; set; }

        /// <summary>
        /// MyshopifyDomain is distinct from Domain above; both are stored as received with no URL
        /// validation.
        /// </summary>
        [JsonProperty("myshopify_domain")]
        [XmlElement("myshopify-domain")]
        public string MyshopifyDomain { get; set; }

        [JsonProperty("name")]
        [XmlElement("name")]
        public string Name { get; set; }

        [JsonProperty("password_enabled")]
        [XmlElement("password-enabled")]
        public bool? PasswordEnabled { get; set; }

        [JsonProperty("phone")]
        [XmlElement("phone")]
        public string Phone { get; set; }

        [JsonProperty("plan_display_name")]
        [XmlElement("plan-display-name")]
        public string PlanDisplayName { get; set; }

        /// <summary>
        /// PreLaunchEnabled is typed string, unlike the bool? flags around it, so comparing it
        /// needs string logic rather than a boolean test.
        /// </summary>
        [JsonProperty("pre_launch_enabled")]
        [XmlElement("pre-launch-enabled")]
        public string PreLaunchEnabled { get; set; }

        /// <summary>
        /// CookieConsentLevel is held as free text; no set of allowed values is enforced here.
        /// </summary>
        [JsonProperty("cookie_consent_level")]
        [XmlElement("cookie-consent-level")]
        public string CookieConsentLevel { get; set; }

        [JsonProperty("plan_name")]
        [XmlElement("plan-name")]
        public string PlanName { get; set; }

        [JsonProperty("primary_locale")]
        [XmlElement("primary-locale")]
        public string PrimaryLocale { get; set; }

        [JsonProperty("province")]
        [XmlElement("province")]
        public string Province { get; set; }

        [JsonProperty("province_code")]
        [XmlElement("province-code")]
        public string ProvinceCode { get; set; }

        [JsonProperty("requires_extra_payments_agreement")]
        [XmlElement("requires-extra-payments-agreement")]
        public bool? RequiresExtraPaymentsAgreement { get; set; }

        [JsonProperty("setup_required")]
        [XmlElement("setup-required")]
        public bool? SetupRequired { get; set; }

        [JsonProperty("shop_owner")]
        [XmlElement("shop-owner")]
        public string ShopOwner { get; set; }

        [JsonProperty("source")]
        [XmlElement("source")]
        public string Source { get; set; }

        /// <summary>
        /// TaxesIncluded and TaxShipping are shop-level flags; the class does not apply them to any
        /// amount.
        /// </summary>
        [JsonProperty("taxes_included")]
        [XmlElement("taxes-included")]
        public bool? TaxesIncluded { get; set; }

        [JsonProperty("tax_shipping")]
        [XmlElement("tax-shipping")]
        public bool? TaxShipping { get; set; }

        [JsonProperty("timezone")]
        [XmlElement("timezone")]
        public string Timezone { get; set; }

        [JsonProperty("transactional_sms_disabled")]
        [XmlElement("transactional-sms-disabled")]
        public bool? TransactionalSmsDisabled { get; set; }

        [JsonProperty("updated_at")]
        [XmlElement("updated-at")]
        public DateTime? UpdatedAt { get; set; }

        /// <summary>
        /// WeightUnit is a string with no enum behind it, so any unit text from the payload is
        /// accepted.
        /// </summary>
        [JsonProperty("weight_unit")]
        [XmlElement("weight-unit")]
        public string WeightUnit { get; set; }

        [JsonProperty("zip")]
        [XmlElement("zip")]
        public string Zip { get; set; }

        /// <summary>
        /// A bool? whose null means the key was absent, which differs from an explicit false.
        /// </summary>
        [JsonProperty("marketing_sms_consent_enabled_at_checkout")]
        [XmlElement("marketing-sms-consent-enabled-at-checkout")]
        public bool? MarketingSmsConsentEnabledAtCheckout { get; set; }
    }
}
