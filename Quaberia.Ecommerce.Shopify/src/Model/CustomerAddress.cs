/*
 * Models a customer address and the wrappers for single and list address responses. The address
 * inherits the id and the client-side error list from BaseShopifyObject, whose ShouldSerialize
 * rules drop a missing id. The single wrapper reads the "customer_address" key. The list wrapper
 * reads "addresses", the same key Customer uses for its embedded array.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace Quaberia.Ecommerce.Shopify.Model
{
    [Serializable]
    public class CustomerAddress : BaseShopifyObject
    {
        [JsonProperty("address1")]
        [System.Xml.Serialization.XmlElement("address1")]
        public string Address1 { get; set; }

        [JsonProperty("address2")]
        [System.Xml.Serialization.XmlElement("address2")]
        public string Address2 { get; set; }

        [JsonProperty("city")]
        [System.Xml.Serialization.XmlElement("city")]
        public string City { get; set; }

        [JsonProperty("company")]
        [System.Xml.Serialization.XmlElement("company")]
        public string Company { get; set; }

        [JsonProperty("country")]
        [System.Xml.Serialization.XmlElement("country")]
        public string Country { get; set; }

        [JsonProperty("country_code")]
        [System.Xml.Serialization.XmlElement("country-code")]
        public string CountryCode { get; set; }

        [JsonProperty("country_name")]
        [System.Xml.Serialization.XmlElement("country-name")]
        public string CountryName { get; set; }

        /// <summary>
        /// Nullable link to the owning customer, so an address can be serialized without one.
        /// </summary>
        [JsonProperty("customer_id")]
        [System.Xml.Serialization.XmlElement("customer-id")]
        public long? CustomerId { get; set; }

        /// <summary>
        /// Nullable, so an omitted flag stays null rather than reading as false.
        /// </summary>
        [JsonProperty("default")]
        [System.Xml.Serialization.XmlElement("default")]
        public bool? Default { get; set; }

        [JsonProperty("email")]
        [System.Xml.Serialization.XmlElement("email")]
        public string Email { get; set; }

        [JsonProperty("first_name")]
        [System.Xml.Serialization.XmlElement("first-name")]
        public string FirstName { get; set; }

        [JsonProperty("last_name")]
        [System.Xml.Serialization.XmlElement("last-name")]
        public string LastName { get; set; }

        /// <summary>
        /// Latitude and Longitude are kept as strings, so no numeric parsing or rounding happens
        /// during serialization.
        /// </summary>
        [JsonProperty("latitude")]
        [System.Xml.Serialization.XmlElement("latitude")]
        public string Latitude { get; set; }

        [JsonProperty("longitude")]
        [System.Xml.Serialization.XmlElement("longitude")]
        public string Longitude { get; set; }

        [JsonProperty("name")]
        [System.Xml.Serialization.XmlElement("name")]
        public string Name { get; set; }

        [JsonProperty("phone")]
        [System.Xml.Serialization.XmlElement("phone")]
        public string Phone { get; set; }

        [JsonProperty("province")]
        [System.Xml.Serialization.XmlElement("province")]
        public string Province { get; set; }

        [JsonProperty("province_code")]
        [System.Xml.Serialization.XmlElement("province-code")]
        public string ProvinceCode { get; set; }

        [JsonProperty("zip")]
        [System.Xml.Serialization.XmlElement("zip")]
        public string Zip { get; set; }
    }

    public class CustomerAddressResponse : BaseObjectResponse<CustomerAddress>
    {
        [JsonProperty("customer_address")]
        public CustomerAddress CustomerAddress { get; set; }

        /// <summary>
        /// Returns the address found under "customer_address", or null when that key was absent.
        /// </summary>
        public override CustomerAddress Value
        {
            get { return CustomerAddress; }
        }
    }

    public class CustomerAddressListResponse : BaseListResponse<CustomerAddress> 
    {
        [JsonProperty("addresses")]
        public List<CustomerAddress> Addresses { get; set; }

        /// <summary>
        /// Returns the list from "addresses" unchanged, or null when that key was missing.
        /// </summary>
        public override IEnumerable<CustomerAddress> Values
        {
            get { return Addresses; }
        }
    }
}
