/*
 * Company record for the company companies resource, the widest model here, covering address,
 * contact, finance, billing, social and ownership fields, most as references to other records.
 * Three members, teams, types and companyFinance, carry JsonIgnore, so Newtonsoft.Json neither
 * writes nor reads them, while their XML naming still applies. Other classes refer back to a
 * company through CompanyReference, for example CompanyFinance.company and CompanyTeam.company.
 */
namespace Quaberia.VelriRen.Objects.Rest {
    using System;
    using System.Collections.Generic;
    using System.Xml.Serialization;
    using Quaberia.VelriRen.Objects.Rest.Attributes;
    using Quaberia.VelriRen.Objects.Rest.Attributes.Query;
    using Quaberia.VelriRen.Objects.Rest.Interfaces;
    using Quaberia.VelriRen.Objects.Rest.References;
    using Newtonsoft.Json;

    [RestApiResource("/company/companies")]
    [PluralName("Companies")]
    public class Company : BaseVelriRenRestObject, IHasCustomFields, IHasIdentifier {

        public string identifier { get; set; }
        public string name { get; set; }
        /// <summary>
        /// Status, type, country and similar fields are reference objects, so only the reference is
        /// held and not the full related record.
        /// </summary>
        public CompanyStatusReference status { get; set; }
        public CompanyTypeReference type { get; set; }
        public string addressLine1 { get; set; }
        public string addressLine2 { get; set; }
        public string city { get; set; }
        public string state { get; set; }
        public string zip { get; set; }
        public CountryReference country { get; set; }
        public string phoneNumber { get; set; }
        public string faxNumber { get; set; }
        public string website { get; set; }
        public SystemLocationReference territory { get; set; }
        /// <summary>
        /// marketId and calendarId are bare nullable ids rather than reference objects.
        /// </summary>
        public int? marketId { get; set; }
        public string accountNumber { get; set; }
        public ContactReference defaultContact { get; set; }
        /// <summary>
        /// dateAcquired is a raw string, while dateDeleted below is a typed nullable DateTime, so
        /// the two dates are handled differently.
        /// </summary>
        public string dateAcquired { get; set; }
        public SicCodeReference sicCode { get; set; }
        public CompanyReference parentCompany { get; set; }
        public decimal? annualRevenue { get; set; }
        public int? numberOfEmployees { get; set; }
        public OwnershipTypeReference ownershipType { get; set; }
        public TimeZoneReference timeZone { get; set; }
        public string leadSource { get; set; }
        public bool? leadFlag { get; set; }
        public bool? unsubscribeFlag { get; set; }
        public int? calendarId { get; set; }
        /// <summary>
        /// Ten free-form string slots, separate from the structured customFields list below.
        /// </summary>
        public string userDefinedField1 { get; set; }
        public string userDefinedField2 { get; set; }
        public string userDefinedField3 { get; set; }
        public string userDefinedField4 { get; set; }
        public string userDefinedField5 { get; set; }
        public string userDefinedField6 { get; set; }
        public string userDefinedField7 { get; set; }
        public string userDefinedField8 { get; set; }
        public string userDefinedField9 { get; set; }
        public string userDefinedField10 { get; set; }
        public string vendorIdentifier { get; set; }
        public string taxIdentifier { get; set; }
        public TaxCodeReference taxCode { get; set; }
        public BillingTermsReference billingTerms { get; set; }
        public InvoiceTemplateReference invoiceTemplate { get; set; }
        public PricingScheduleReference pricingSchedule { get; set; }
        public EntityTypeReference companyEntityType { get; set; }
        /// <summary>
        /// billToCompany is a CompanyReference, so a company can point billing at another company
        /// record.
        /// </summary>
        public CompanyReference billToCompany { get; set; }
        public SiteReference billingSite { get; set; }
        public ContactReference billingContact { get; set; }
        public BillingDeliveryReference invoiceDeliveryMethod { get; set; }
        public string invoiceToEmailAddress { get; set; }
        public string invoiceCCEmailAddress { get; set; }
        public bool? deletedFlag { get; set; }
        public DateTime? dateDeleted { get; set; }
        public string deletedBy { get; set; }
        /// <summary>
        /// mobileGuid is a nullable Guid here but a plain string on Contact.
        /// </summary>
        public Guid? mobileGuid { get; set; }
        public string facebookUrl { get; set; }
        public string twitterUrl { get; set; }
        public string linkedInUrl { get; set; }
        public CurrencyReference currency { get; set; }
        public MemberReference territoryManager { get; set; }
        public SiteReference site { get; set; }

        /// <summary>
        /// Each custom field value is written as a customField element in XML.
        /// </summary>
        [XmlArrayItem("customField")]
        public List<CustomFieldValue> customFields { get; set; }

        /// <summary>
        /// Excluded from JSON by JsonIgnore. Each list item is named team in XML.
        /// </summary>
        [JsonIgnore]
        [XmlArrayItem("team")]
        public List<CompanyTeam> teams { get; set; }

        /// <summary>
        /// types is a list of references, separate from the single type reference above. It is also
        /// skipped in JSON, with XML items named type.
        /// </summary>
        [JsonIgnore]
        [XmlArrayItem("type")]
        public List<CompanyTypeReference> types { get; set; }

        /// <summary>
        /// The nested finance record is skipped in JSON.
        /// </summary>
        [JsonIgnore]
        public CompanyFinance companyFinance { get; set; }

    }
}
