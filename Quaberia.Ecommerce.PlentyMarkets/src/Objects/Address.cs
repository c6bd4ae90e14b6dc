/*
 * Models a postal address. The JSON-ignored countryName and countryCode are filled in locally
 * after deserialization by looking up countryId through CountryHelper. AddressOption holds extra
 * typed values attached to an address.
 */
using System;
using System.Collections.Generic;
using Quaberia.Ecommerce.PlentyMarkets.Helpers;
using System.Xml.Serialization;

namespace Quaberia.Ecommerce.PlentyMarkets.Objects
{
    public class Address : BasePlentyMarketsObject
    {
        public string gender { get; set; }
        public string name1 { get; set; }
        public string name2 { get; set; }
        public string name3 { get; set; }
        public string name4 { get; set; }
        public string companyName { get; set; }
        public string firstName { get; set; }
        public string lastName { get; set; }
        public string careOf { get; set; }
        public string address1 { get; set; }
        public string address2 { get; set; }
        public string address3 { get; set; }
        public string address4 { get; set; }
        public string street { get; set; }
        public string houseNumber { get; set; }
        public string additional { get; set; }
        public string postalCode { get; set; }
        public string town { get; set; }
        public int? countryId { get; set; }
        /// <summary>
        /// The derived country fields are kept out of JSON, so the values looked up locally are not
        /// written back out with the address.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public string countryName { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public string countryCode { get; set; }
        public int? stateId { get; set; }
        public bool? readOnly { get; set; }
        public string sessionId { get; set; }
        public string checkedAt { get; set; }
        public string taxIdNumber { get; set; }
        public string externalId { get; set; }
        public bool? entryCertificate { get; set; }
        public string phone { get; set; }
        public string email { get; set; }
        public string postident { get; set; }
        public string fsk { get; set; }
        public DateTime? birthday { get; set; }
        public string personalNumber { get; set; }
        public string packstationNo { get; set; }
        public bool? isPackstation{ get; set; }
        public bool? isPostfiliale { get; set; }
        /// <summary>
        /// With XmlSerializer, each element of this list is written as "option".
        /// </summary>
        [XmlArrayItem("option")]
        public List<AddressOption> options { get; set; }

        /// <summary>
        /// Runs after deserialization; when countryId is null or no resource line matches,
        /// countryName and countryCode keep whatever values they already held.
        /// </summary>
        [System.Runtime.Serialization.OnDeserialized]
        private void OnDeserialized(System.Runtime.Serialization.StreamingContext context)
        {
            if (countryId.HasValue)
            {
                var country = CountryHelper.GetCountryById(countryId.Value);
                if (country != null)
                {
                    countryName = country.name;
                    countryCode = country.code;
                }
            }
        }
    }
    /// <summary>
    /// A value of a given typeId, linked to its address through addressId and ordered by position.
    /// </summary>
    public class AddressOption : BasePlentyMarketsObject
    {
        public int? addressId { get; set; }
        public int? typeId { get; set; }
        public string value { get; set; }
        public int? position { get; set; }
    }
}
