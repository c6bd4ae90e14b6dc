/*
 * Contact record for the company contacts resource, with name, address, personal and portal
 * fields, references to its company and site, a list of communication items and custom field
 * values. The two classes after it model one communication entry and its type. Both derive from
 * the base object, so each also carries the inherited id, metadata and error members.
 */
namespace Quaberia.VelriRen.Objects.Rest {
    using System.Collections.Generic;
    using System.Xml.Serialization;
    using Quaberia.VelriRen.Objects.Rest.Attributes;
    using Quaberia.VelriRen.Objects.Rest.Attributes.Query;
    using Quaberia.VelriRen.Objects.Rest.Interfaces;
    using Quaberia.VelriRen.Objects.Rest.References;

    [RestApiResource("/company/contacts")]
    public class Contact : BaseVelriRenRestObject, IHasCustomFields, IHasIdentifier {

        public string firstName { get; set; }
        public string lastName { get; set; }
        public BaseReference type { get; set; }
        /// <summary>
        /// company and site are references, so only the related record's reference is stored here.
        /// </summary>
        public CompanyReference company { get; set; }
        public SiteReference site { get; set; }
        public string addressLine1 { get; set; }
        public string addressLine2 { get; set; }
        public string city { get; set; }
        public string state { get; set; }
        public string zip { get; set; }
        public CountryReference country { get; set; }
        public BaseReference relationship { get; set; }
        public BaseReference department { get; set; }
        public bool? inactiveFlag { get; set; }
        /// <summary>
        /// Related contacts are held as bare nullable ids, not as ContactReference objects.
        /// </summary>
        public int? defaultMergeContactId { get; set; }
        public string securityIdentifier { get; set; }
        public int? managerContactId { get; set; }
        public int? assistantContactId { get; set; }
        public string title { get; set; }
        public string school { get; set; }
        public string nickName { get; set; }
        public bool? marriedFlag { get; set; }
        public bool? childrenFlag { get; set; }
        public string significantOther { get; set; }
        public string portalPassword { get; set; }
        public int? portalSecurityLevel { get; set; }
        public bool? disablePortalLoginFlag { get; set; }
        public bool? unsubscribeFlag { get; set; }
        public string gender { get; set; }
        /// <summary>
        /// birthDay and anniversary are raw strings and are not parsed as dates.
        /// </summary>
        public string birthDay { get; set; }
        public string anniversary { get; set; }
        public string presence { get; set; }
        /// <summary>
        /// mobileGuid is a string here, while Company types the same field as Guid?.
        /// </summary>
        public string mobileGuid { get; set; }
        public string facebookUrl { get; set; }
        public string twitterUrl { get; set; }
        public string linkedInUrl { get; set; }
        public bool? defaultBillingFlag { get; set; }
        public bool? defaultFlag { get; set; }

        /// <summary>
        /// This list has no XmlArrayItem, so XmlSerializer names each item by its type name,
        /// ContactCommunicationItem.
        /// </summary>
        public List<ContactCommunicationItem> communicationItems { get; set; }

        /// <summary>
        /// Each custom field value is written as a customField element in XML.
        /// </summary>
        [XmlArrayItem("customField")]
        public List<CustomFieldValue> customFields { get; set; }

    }

    /// <summary>
    /// One phone, email or similar entry for a contact: a typed value with an optional extension
    /// and a default flag.
    /// </summary>
    public class ContactCommunicationItem : BaseVelriRenRestObject {
        public ContactCommunicationItemType type { get; set; }
        public string value { get; set; }
        public string extension { get; set; }
        public bool? defaultFlag { get; set; }
        /// <summary>
        /// communicationType is a plain string held alongside the type object above.
        /// </summary>
        public string communicationType { get; set; }
    }

    /// <summary>
    /// Type of a communication item. It carries a name and takes its id from the base object.
    /// </summary>
    public class ContactCommunicationItemType : BaseVelriRenRestObject {
        public string name { get; set; }
    }
}
