// The client's own model classes for the activity, company and configuration services, which the API
// classes and the mapping helper name.
using System;
using System.Collections.Generic;

namespace DorteRen
{
    public class Activity
    {
        public string CompanyIdentifier { get; set; }

        public int Id { get; set; }

        public string Subject { get; set; }

        public string Status { get; set; }

        public string Type { get; set; }

        public DateTime? DueDate { get; set; }

        public ActivityDuration TimeRange { get; set; }

        public int? ReminderMinutes { get; set; }

        public string Campaign { get; set; }

        public string Notes { get; set; }

        public string AssignTo { get; set; }

        public ContactInformation Contact { get; set; }

        public int? OpportunityId { get; set; }

        public int? AgreementId { get; set; }

        public DateTime? DateClosed { get; set; }

        public int? TicketId { get; set; }
    }

    public class ActivityDuration
    {
        public DateTime? StartTime { get; set; }

        public DateTime? EndTime { get; set; }
    }

    public class ContactInformation
    {
        public int? ContactId { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }
    }

    public class ActivityFindResult
    {
        public int Id { get; set; }

        public string CompanyName { get; set; }

        public string ContactFirstName { get; set; }

        public string ContactLastName { get; set; }

        public string PhoneNumber { get; set; }

        public string EmailAddress { get; set; }

        public string ActivityStatusDescription { get; set; }

        public string ActivityTypeDescription { get; set; }

        public string Subject { get; set; }

        public string Notes { get; set; }

        public string Resources { get; set; }

        public string AssignToResource { get; set; }

        public DateTime? DueDate { get; set; }

        public DateTime? StartTime { get; set; }

        public DateTime? EndTime { get; set; }

        public string OpportunityName { get; set; }

        public int? TicketId { get; set; }

        public string Agreement { get; set; }

        public string Campaign { get; set; }

        public bool ClosedFlag { get; set; }

        public string UpdatedBy { get; set; }

        public DateTime? LastUpdated { get; set; }
    }

    public class Company
    {
        public int Id { get; set; }

        public string CompanyName { get; set; }

        public string CompanyIdentifier { get; set; }

        public CompanyAddress DefaultAddress { get; set; }

        public List<CompanyAddress> Addresses { get; set; }

        public string PhoneNumber { get; set; }

        public string FaxNumber { get; set; }

        public string WebSite { get; set; }

        public string Territory { get; set; }

        public string Market { get; set; }

        public string Type { get; set; }

        public string Status { get; set; }

        public string AccountNumber { get; set; }

        public int? DefaultContactId { get; set; }

        public int? DefaultBillingContactId { get; set; }

        public DateTime? LastUpdated { get; set; }
    }

    public class CompanyAddress
    {
        public int Id { get; set; }

        public bool DefaultFlag { get; set; }

        public int? CompanyId { get; set; }

        public string SiteName { get; set; }

        public bool InactiveFlag { get; set; }

        public List<string> StreetLines { get; set; }

        public string City { get; set; }

        public string State { get; set; }

        public string Zip { get; set; }

        public string Country { get; set; }
    }

    public class Address
    {
        public List<string> StreetLines { get; set; }

        public string City { get; set; }

        public string State { get; set; }

        public string Zip { get; set; }

        public string Country { get; set; }
    }

    public class CompanyFindResult
    {
        public int Id { get; set; }

        public string CompanyName { get; set; }

        public string CompanyIdentifier { get; set; }

        public string PhoneNumber { get; set; }

        public string FaxNumber { get; set; }

        public string AddressLine1 { get; set; }

        public string AddressLine2 { get; set; }

        public string City { get; set; }

        public string State { get; set; }

        public string Zip { get; set; }

        public string Country { get; set; }

        public string Type { get; set; }

        public string Status { get; set; }

        public string Territory { get; set; }

        public string Website { get; set; }

        public string Market { get; set; }

        public int? DefaultContactId { get; set; }

        public int? DefaultBillingContactId { get; set; }

        public string UpdatedBy { get; set; }

        public DateTime? LastUpdated { get; set; }
    }

    public class CompanyProfile
    {
        public string SicCode { get; set; }

        public string SicDescription { get; set; }

        public string RevenueYear { get; set; }

        public string AnnualRevenue { get; set; }

        public string NumberOfEmployees { get; set; }

        public int? ParentCompanyId { get; set; }

        public string OwnershipType { get; set; }

        public string TimeZone { get; set; }

        public string LeadSource { get; set; }

        public bool IsLead { get; set; }

        public bool IsUnsubscribedFromEmail { get; set; }

        public string UserField1 { get; set; }

        public string UserField2 { get; set; }

        public string UserField3 { get; set; }

        public string UserField4 { get; set; }

        public string UserField5 { get; set; }

        public string UserField6 { get; set; }

        public string UserField7 { get; set; }

        public string UserField8 { get; set; }

        public string UserField9 { get; set; }

        public string UserField10 { get; set; }

        public int? CalendarId { get; set; }
    }

    public class Note
    {
        public int Id { get; set; }

        public string NoteType { get; set; }

        public string NoteText { get; set; }

        public bool IsFlagged { get; set; }

        public string EnteredBy { get; set; }

        public string UpdatedBy { get; set; }

        public DateTime? LastUpdated { get; set; }
    }

    public class Configuration
    {
        public List<ConfigurationQuestion> ConfigurationQuestions { get; set; }

        public int Id { get; set; }

        public int? ConfigurationTypeId { get; set; }

        public string ConfigurationType { get; set; }

        public int? StatusId { get; set; }

        public string Status { get; set; }

        public string ConfigurationName { get; set; }

        public string ContactName { get; set; }

        public string CompanyName { get; set; }

        public int? CompanyId { get; set; }

        public int? ContactId { get; set; }

        public int? LocationId { get; set; }

        public int? BusinessUnitId { get; set; }

        public string DeviceIdentifier { get; set; }

        public string SerialNumber { get; set; }

        public string ModelNumber { get; set; }

        public string TagNumber { get; set; }

        public DateTime? PurchaseDate { get; set; }

        public DateTime? InstallationDate { get; set; }

        public string InstalledBy { get; set; }

        public string WarrantyExpiration { get; set; }

        public DateTime? LastUpdated { get; set; }

        public string UpdatedBy { get; set; }

        public int? AddressId { get; set; }

        public string AddressLine1 { get; set; }

        public string AddressLine2 { get; set; }

        public string City { get; set; }

        public string State { get; set; }

        public string ZipCode { get; set; }

        public string Country { get; set; }

        public string VendorNotes { get; set; }

        public string Notes { get; set; }

        public string MacAddress { get; set; }

        public string LastLoginName { get; set; }

        public bool BillFlag { get; set; }

        public string BackupSuccesses { get; set; }

        public string BackupIncomplete { get; set; }

        public string BackupFailed { get; set; }

        public string BackupRestores { get; set; }

        public DateTime? LastBackupDate { get; set; }

        public string BackupServerName { get; set; }

        public string BackupBillableSpaceGb { get; set; }

        public string BackupProtectedDeviceList { get; set; }

        public string BackupYear { get; set; }

        public string BackupMonth { get; set; }

        public string IPAddress { get; set; }

        public string DefaultGateway { get; set; }

        public string OSType { get; set; }

        public string OSInfo { get; set; }

        public string CPUSpeed { get; set; }

        public string RAM { get; set; }

        public string LocalHardDrives { get; set; }

        public bool IsActive { get; set; }

        public int? ParentConfigurationId { get; set; }

        public VendorCompany VendorCompany { get; set; }

        public ManufacturerCompany ManufacturerCompany { get; set; }
    }

    public class ConfigurationQuestion
    {
        public int Id { get; set; }

        public int? QuestionId { get; set; }

        public string Question { get; set; }

        public string SequenceNumber { get; set; }

        public string FieldType { get; set; }

        public string NumberOfDecimals { get; set; }

        public string Answer { get; set; }
    }

    public class VendorCompany
    {
        public int Id { get; set; }

        public string Name { get; set; }
    }

    public class ManufacturerCompany
    {
        public int Id { get; set; }

        public string Name { get; set; }
    }

    public class ConfigurationFindResult
    {
        public int Id { get; set; }

        public string ConfigurationName { get; set; }

        public int? ConfigurationTypeId { get; set; }

        public string ConfigurationType { get; set; }

        public int? CompanyId { get; set; }

        public string CompanyIdentifier { get; set; }

        public int? StatusId { get; set; }

        public string Status { get; set; }

        public string ContactName { get; set; }

        public string SerialNumber { get; set; }

        public string ModelNumber { get; set; }

        public string TagNumber { get; set; }

        public string WarrantyExpiration { get; set; }

        public string InstalledBy { get; set; }

        public bool ClosedFlag { get; set; }

        public string UpdatedBy { get; set; }

        public DateTime? LastUpdated { get; set; }
    }

}
