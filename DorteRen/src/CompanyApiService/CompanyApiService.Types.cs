// The CompanyApiService service reference's data types, which its contract and the mapping helper name.
namespace DorteRen.CompanyApiService
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract(Namespace="http://velriren.com")]
    public partial class Company
    {
        [DataMember(EmitDefaultValue=false)]
        public int Id { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string CompanyName { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string CompanyIdentifier { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public CompanyAddress DefaultAddress { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public List<CompanyAddress> Addresses { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string PhoneNumber { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string FaxNumber { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string WebSite { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Territory { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Market { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Type { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Status { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string AccountNumber { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? DefaultContactId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? DefaultBillingContactId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime? LastUpdated { get; set; }
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class CompanyAddress
    {
        [DataMember(EmitDefaultValue=false)]
        public int Id { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool DefaultFlag { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? CompanyId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string SiteName { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool InactiveFlag { get; set; }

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
    public partial class CompanyFindResult
    {
        [DataMember(EmitDefaultValue=false)]
        public int Id { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string CompanyName { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string CompanyIdentifier { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string PhoneNumber { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string FaxNumber { get; set; }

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

        [DataMember(EmitDefaultValue=false)]
        public string Type { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Status { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Territory { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Website { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Market { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? DefaultContactId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? DefaultBillingContactId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string UpdatedBy { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime? LastUpdated { get; set; }
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class CompanyProfile
    {
        [DataMember(EmitDefaultValue=false)]
        public string SicCode { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string SicDescription { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string RevenueYear { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string AnnualRevenue { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string NumberOfEmployees { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? ParentCompanyId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string OwnershipType { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string TimeZone { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string LeadSource { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool IsLead { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool IsUnsubscribedFromEmail { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string UserField1 { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string UserField2 { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string UserField3 { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string UserField4 { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string UserField5 { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string UserField6 { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string UserField7 { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string UserField8 { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string UserField9 { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string UserField10 { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? CalendarId { get; set; }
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

    [CollectionDataContract(Namespace="http://velriren.com", ItemName="string")]
    public class ArrayOfString : List<string>
    {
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
}
