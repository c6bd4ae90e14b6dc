using System;
using Newtonsoft.Json;
using System.Xml.Serialization;
using Quaberia.Ecommerce.MagentoV2.ApiClient;
using Quaberia.Ecommerce.MagentoV2.Extensions;
using Quaberia.Ecommerce.MagentoV2.Interfaces;

namespace Quaberia.Ecommerce.MagentoV2.Objects
{
    /// <summary>
    /// B2B company record. The request body is wrapped under "company". Credit and customer data go
    /// into XML only, never into the company JSON.
    /// </summary>
    [Serializable, JsonRoot("company")]
    public class Company : BaseMagentoObject, IUniqueIdObject
    {
        /// <summary>
        /// The company id.
        /// </summary>
        public int? id { get; set; }

        /// <summary>
        /// The status of the company. 0 = Pending, 1 = Approved.
        /// </summary>
        public int? status { get; set; }

        /// <summary>
        /// The name of the company.
        /// </summary>
        public string company_name { get; set; }

        /// <summary>
        /// The company legal name.
        /// </summary>
        public string legal_name { get; set; }

        /// <summary>
        /// the company email.
        /// </summary>
        public string company_email { get; set; }

        /// <summary>
        /// The company vat tax identification number.
        /// </summary>
        public string vat_tax_id { get; set; }

        /// <summary>
        /// The company reseller identification number.
        /// </summary>
        public string reseller_id { get; set; }

        /// <summary>
        /// The company comment.
        /// </summary>
        public string comment { get; set; }

        /// <summary>
        /// An array containing the individual lines of the company address.
        /// </summary>
        public string[] street { get; set; }

        /// <summary>
        /// The company city.
        /// </summary>
        public string city { get; set; }

        /// <summary>
        /// The country id. You can retrieve country information using the countries endpoints.
        /// </summary>
        public string country_id { get; set; }

        /// <summary>
        /// The company region.
        /// </summary>
        public string region { get; set; }

        /// <summary>
        /// The company region code (id).
        /// </summary>
        public string region_id { get; set; }

        /// <summary>
        /// The company zip or postal code.
        /// </summary>
        public string postcode { get; set; }

        /// <summary>
        /// The company phone number.
        /// </summary>
        public string telephone { get; set; }

        /// <summary>
        /// The company customer group id.
        /// </summary>
        public int? customer_group_id { get; set; }

        /// <summary>
        /// The sales rep id (user id of the sales representative).
        /// </summary>
        public int? sales_representative_id { get; set; }

        /// <summary>
        /// The reason for rejecting the company creation request.
        /// </summary>
        public string reject_reason { get; set; }

        /// <summary>
        /// The date when the request to create a company was rejected.
        /// </summary>
        public string rejected_at { get; set; }

        /// <summary>
        /// The super user id.
        /// </summary>
        public int? super_user_id { get; set; }

        /// <summary>
        /// The company extension attributes.
        /// </summary>
        public CompanyDataExtension extension_attributes { get; set; } = new CompanyDataExtension();

        /// <summary>
        /// Determines whether the extension_attributes should be serialized.
        /// </summary>
        /// <returns>bool.</returns>
        public bool ShouldSerializeextension_attributes()
        {
            // The extension block is sent only if one of these three fields has a value. Setting,
            // say, available_payment_methods alone is not enough to send the block.
            return extension_attributes != null && 
                (extension_attributes.use_config_settings.HasValue || 
                extension_attributes.is_purchase_order_enabled.HasValue || 
                extension_attributes.use_config_settings_shipping.HasValue);
        }

        /// <summary>
        /// The company credit data.
        /// </summary>
        [JsonIgnore]
        public CompanyCredit credit { get; set; } = new CompanyCredit();

        /// <summary>
        /// Determines whether the credit should be serialized.
        /// </summary>
        /// <returns>bool.</returns>
        public bool ShouldSerializecredit()
        {
            // Credit is written to XML only when a limit or an exceed flag is set. A credit that
            // has only a balance or currency is left out.
            return credit != null && (credit.credit_limit.HasValue || credit.exceed_limit.HasValue);
        }

        /// <summary>
        /// The company customer data.
        /// </summary>
        [JsonIgnore]
        public Customer customer { get; set; } = new Customer();

        /// <summary>
        /// Determines whether the customer should be serialized.
        /// </summary>
        /// <returns>bool.</returns>
        public bool ShouldSerializecustomer()
        {
            // The customer is written only if it has an id or an email to identify it.
            return customer != null && (customer.id.HasValue || !String.IsNullOrEmpty(customer.email));
        }

        /// <summary>
        /// Group code and email used by the integration to look up ids. They are never sent to the
        /// API.
        /// </summary>
        [JsonIgnore]
        public string customer_group_code { get; set; }

        [JsonIgnore]
        public string customer_email { get; set; }

        [XmlIgnore]
        [JsonIgnore]
        public string unique_id
        {
            // Matching uses the company id as a string. unique_id is kept out of both JSON and
            // XML.
            get { return id.GetNullableIntAsString(); }
            set { id = value.GetStringAsNullableInt(); }
        }
    }

    /// <summary>
    /// Payment and shipping options for a company. quote_config starts non-null, so it is present
    /// even when nothing is set.
    /// </summary>
    [Serializable()]
    public class CompanyDataExtension : CustomObject
    {
        /// <summary>
        /// The Id of the applicable payment method.
        /// </summary>
        public int? applicable_payment_method { get; set; }

        /// <summary>
        /// The code of the available payment methods. Can contain multiple method codes separated by comma. You can retrieve payment codes using the paymentMethods/list endpoints.
        /// </summary>
        public string available_payment_methods { get; set; }

        /// <summary>
        /// If the value is 1, the company uses the same payment configured for the customer group.
        /// </summary>
        public int? use_config_settings { get; set; }

        /// <summary>
        /// If the value is 1, the company use purchase orders.
        /// </summary>
        public bool? is_purchase_order_enabled { get; set; }

        /// <summary>
        /// The id of the applicable shipping method.
        /// </summary>
        public int? applicable_shipping_method { get; set; }

        /// <summary>
        /// The code of the available shipping methods. Can contain multiple method codes separated by comma. You can retrieve payment shipping codes using the shippingMethods/list endpoints.
        /// </summary>
        public string available_shipping_methods { get; set; }

        /// <summary>
        /// If the value is 1, the company uses the same shipping method lists as the customer group.
        /// </summary>
        public int? use_config_settings_shipping { get; set; }

        /// <summary>
        /// The company extension quote config attributes.
        /// </summary>
        public CompanyDataQuoteConfig quote_config { get; set; } = new CompanyDataQuoteConfig();
    }

    /// <summary>
    /// Quote settings nested in the company extension attributes.
    /// </summary>
    [Serializable()]
    public class CompanyDataQuoteConfig
    {
        /// <summary>
        /// The id of the company.
        /// </summary>
        public int? company_id { get; set; }

        /// <summary>
        /// If the value is true, the company has to submit purchase orders for the quote administrator to review.
        /// </summary>
        public bool? is_quote_enabled { get; set; }
    }

    /// <summary>
    /// Company credit limit. When sent on its own, the body is wrapped under "creditLimit".
    /// </summary>
    [Serializable(), JsonRoot("creditLimit")]
    public class CompanyCredit : BaseMagentoObject
    {
        /// <summary>
        /// The credit id.
        /// </summary>
        public int? id { get; set; }

        /// <summary>
        /// The company credit.
        /// </summary>
        public int? company_id { get; set; }

        /// <summary>
        /// The credit limit.
        /// </summary>
        public double? credit_limit { get; set; }

        /// <summary>
        /// The credit balance.
        /// </summary>
        public double? balance { get; set; }

        /// <summary>
        /// The credit currency code.
        /// </summary>
        public string currency_code { get; set; }

        /// <summary>
        /// If true, the company can place orders when the credit limit is exceeded.
        /// </summary>
        public bool? exceed_limit { get; set; }

        /// <summary>
        /// The available limit.
        /// </summary>
        public double? available_limit { get; set; }
    }
}
