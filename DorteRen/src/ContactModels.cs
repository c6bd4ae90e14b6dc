// The client's own contact model classes that the invoice, company and contact services and the mapping
// helper name.
using System;
using System.Collections.Generic;

namespace DorteRen
{
    public class Contact
    {
        public int? AddressId { get; set; }

        public DateTime? Anniversary { get; set; }

        public int? AssistantId { get; set; }

        public DateTime? BirthDay { get; set; }

        public bool? Children { get; set; }

        public CompanyAddressInfo CompanyAddressInfo { get; set; }

        public string CompanyIdentifier { get; set; }

        public bool? DisablePortalLogin { get; set; }

        public string Email { get; set; }

        public List<ContactCommunicationItem> Emails { get; set; }

        public string Fax { get; set; }

        public List<ContactCommunicationItem> Faxes { get; set; }

        public string FaxExt { get; set; }

        public string FirstName { get; set; }

        public ApiGender Gender { get; set; }

        public int Id { get; set; }

        public bool? Inactive { get; set; }

        public string LastName { get; set; }

        public DateTime? LastUpdated { get; set; }

        public int? ManagerId { get; set; }

        public bool? Married { get; set; }

        public string NickName { get; set; }

        public Address PersonalAddress { get; set; }

        public bool? PersonalAddressFlag { get; set; }

        public string Phone { get; set; }

        public string PhoneExt { get; set; }

        public List<ContactCommunicationItem> Phones { get; set; }

        public string PortalPassword { get; set; }

        public short? PortalSecurityLevel { get; set; }

        public string Relationship { get; set; }

        public string School { get; set; }

        public string SID { get; set; }

        public string SignificantOther { get; set; }

        public string SiteName { get; set; }

        public string Title { get; set; }

        public string Type { get; set; }

        public bool? UnsubscribeFlag { get; set; }

        public string UpdatedBy { get; set; }
    }

    public class ContactCommunicationItem
    {
        public CommunicationType? Type { get; set; }

        public int Id { get; set; }

        public int? CommunicationTypeId { get; set; }

        public string Description { get; set; }

        public string Value { get; set; }

        public string ValueExtension { get; set; }

        public bool IsDefaultForType { get; set; }
    }

    public class CompanyAddressInfo
    {
        public string AddressLine1 { get; set; }

        public string AddressLine2 { get; set; }

        public string City { get; set; }

        public string State { get; set; }

        public string Zip { get; set; }

        public string Country { get; set; }
    }

    public enum ApiGender
    {
        Male,
        Female,
        Unspecified,
    }

    public enum CommunicationType
    {
        Unknown,
        Email,
        Phone,
        Fax,
        EmailAddress = Email,
        PhoneNumber = Phone,
        FaxNumber = Fax,
    }

    public enum DeviceTypes
    {
        A,
        S,
        W,
        B,
    }

    public class ContactFindResult
    {
        public int Id { get; set; }

        public string FirstName { get; set; }

        public int? CompanyId { get; set; }
    }
}
