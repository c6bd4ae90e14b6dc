/*
 * Models a contact record whose fields are nullable and stay null when absent from the input. Its
 * list of addresses is ignored by JSON but written as "address" elements by XmlSerializer.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Quaberia.Ecommerce.PlentyMarkets.Objects
{
    public class Contact : BasePlentyMarketsObject
    {
        public string externalId { get; set; }
        public string number { get; set; }
        public int? typeId { get; set; }
        public string firstName { get; set; }
        public string lastName { get; set; }
        public string fullName { get; set; }
        public string email { get; set; }
        public string secondaryEmail { get; set; }
        public string gender { get; set; }
        public string title { get; set; }
        public string formOfAddress { get; set; }
        public string newsletterAllowanceAt { get; set; }
        public int? classId { get; set; }
        public int? blocked { get; set; }
        public int? rating { get; set; }        
        public string bookAccount { get; set; }
        public string lang { get; set; }
        /// <summary>
        /// referrerId is a decimal here, while OrderItem.referrerId is an int.
        /// </summary>
        public decimal? referrerId { get; set; }
        public int? plentyId { get; set; }
        public int? userId { get; set; }
        /// <summary>
        /// These date and login fields are raw strings, unlike the DateTime? fields of the base
        /// class, so they keep whatever format the source sends.
        /// </summary>
        public string birthdayAt { get; set; }
        public string lastLoginAt { get; set; }
        public string lastLoginAtTimestamp { get; set; }
        public string lastOrderAt { get; set; }
        public string privatePhone { get; set; }
        public string privateFax { get; set; }
        public string privateMobile { get; set; }
        public string ebayName { get; set; }
        public string paypalEmail { get; set; }
        public string paypalPayerId { get; set; }
        public string klarnaPersonalId { get; set; }
        public string dhlPostIdent { get; set; }
        public string forumUsername { get; set; }
        public string forumGroupId { get; set; }
        public string singleAccess { get; set; }
        public string contactPerson { get; set; }
        public string marketplacePartner { get; set; }
        /// <summary>
        /// JsonIgnore means addresses are neither read from nor written to JSON, so this list is
        /// null after API deserialization unless it is filled separately.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [XmlArrayItem("address")]
        public List<Address> addresses { get; set; }
    }
}
