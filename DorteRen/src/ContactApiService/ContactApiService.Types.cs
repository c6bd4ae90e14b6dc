// The ContactApiService service reference's data types that its contract, client and the contact API name.
namespace DorteRen.ContactApiService
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract(Namespace="http://velriren.com")]
    public partial class Contact
    {
        [DataMember(EmitDefaultValue=false)]
        public int? AddressId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime? Anniversary { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? AssistantId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime? BirthDay { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool? Children { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public CompanyAddressInfo CompanyAddressInfo { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string CompanyIdentifier { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool? DisablePortalLogin { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Email { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public List<ContactCommunicationItem> Emails { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Fax { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public List<ContactCommunicationItem> Faxes { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string FaxExt { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string FirstName { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public ApiGender Gender { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int Id { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool? Inactive { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string LastName { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime? LastUpdated { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? ManagerId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool? Married { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string NickName { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Address PersonalAddress { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool? PersonalAddressFlag { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Phone { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string PhoneExt { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public List<ContactCommunicationItem> Phones { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string PortalPassword { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public short? PortalSecurityLevel { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Relationship { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string School { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string SID { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string SignificantOther { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string SiteName { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Title { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Type { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool? UnsubscribeFlag { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string UpdatedBy { get; set; }
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class ContactCommunicationItem
    {
        [DataMember(EmitDefaultValue=false)]
        public CommunicationType? Type { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int Id { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? CommunicationTypeId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Description { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Value { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string ValueExtension { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool IsDefaultForType { get; set; }
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class CompanyAddressInfo
    {
        [DataMember(EmitDefaultValue=false)]
        public string AddressLine1 { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string AddressLine2 { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string City { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string State { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Zip { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Country { get; set; }
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class ContactFindResult
    {
        [DataMember(EmitDefaultValue=false)]
        public int Id { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string FirstName { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? CompanyId { get; set; }
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class Address
    {
        [DataMember(EmitDefaultValue=false)]
        public ArrayOfString StreetLines { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string City { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string State { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Zip { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Country { get; set; }
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class Note
    {
        [DataMember(EmitDefaultValue=false)]
        public int Id { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string NoteType { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string NoteText { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool IsFlagged { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string EnteredBy { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string UpdatedBy { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime? LastUpdated { get; set; }
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class PortalImage
    {
        [DataMember(EmitDefaultValue=false)]
        public PortalImageBase IconServiceEntry { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public PortalImageBase IconCompanyEntries { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public PortalImageBase IconSelfHelp { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public PortalImageBase IconKnowledgebase { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public PortalImageBase IconMembers { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public PortalImageBase IconInvoiceSearch { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public PortalImageBase IconReports { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public PortalImageBase LoginLogo { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public PortalImageBase PortalLogo { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public PortalImageBase LoginMasthead { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public PortalImageBase ReportLogo { get; set; }
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class PortalImageBase
    {
        [DataMember(EmitDefaultValue=false)]
        public int Id { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Url { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool UrlFlag { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? PortalImageId { get; set; }
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class CountryCaption
    {
        [DataMember(EmitDefaultValue=false)]
        public string City { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string State { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Zip { get; set; }
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class MouseOverData
    {
        [DataMember(EmitDefaultValue=false)]
        public LongDescription TicketStatus { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool IsTicketStatusLoaded { get; set; }
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class LongDescription
    {
        [DataMember(EmitDefaultValue=false)]
        public ArrayOfString LongDesc { get; set; }
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class PortalSecurity
    {
        [DataMember(EmitDefaultValue=false)]
        public string SecurityIdentifier { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string SecurityEnabled { get; set; }
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class PortalLoginCustomization
    {
        [DataMember(EmitDefaultValue=false)]
        public string LoginColor { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Locale { get; set; }
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class ContactPresence
    {
        [DataMember(EmitDefaultValue=false)]
        public int Id { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? ContactId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string PresenceDescription { get; set; }
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class ApiCredentials
    {
        [DataMember(EmitDefaultValue=false)]
        public string CompanyId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string IntegratorLoginId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string IntegratorPassword { get; set; }
    }

    [CollectionDataContract(Namespace="http://velriren.com", ItemName="string")]
    public class ArrayOfString : List<string>
    {
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class CommunicationTypeDescriptions
    {
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class AuthenticationResponse
    {
    }
}
