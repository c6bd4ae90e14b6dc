// The ConfigurationApiService service reference's data types, which its contract and the mapping helper name.
namespace DorteRen.ConfigurationApiService
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract(Namespace="http://velriren.com")]
    public partial class Configuration
    {
        [DataMember(EmitDefaultValue=false)]
        public List<ConfigurationQuestion> ConfigurationQuestions { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int Id { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? ConfigurationTypeId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string ConfigurationType { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? StatusId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Status { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string ConfigurationName { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string ContactName { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string CompanyName { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? CompanyId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? ContactId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? LocationId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? BusinessUnitId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string DeviceIdentifier { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string SerialNumber { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string ModelNumber { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string TagNumber { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime? PurchaseDate { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime? InstallationDate { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string InstalledBy { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string WarrantyExpiration { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime? LastUpdated { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string UpdatedBy { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? AddressId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string AddressLine1 { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string AddressLine2 { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string City { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string State { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string ZipCode { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Country { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string VendorNotes { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Notes { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string MacAddress { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string LastLoginName { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool BillFlag { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string BackupSuccesses { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string BackupIncomplete { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string BackupFailed { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string BackupRestores { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime? LastBackupDate { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string BackupServerName { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string BackupBillableSpaceGb { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string BackupProtectedDeviceList { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string BackupYear { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string BackupMonth { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string IPAddress { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string DefaultGateway { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string OSType { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string OSInfo { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string CPUSpeed { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string RAM { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string LocalHardDrives { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool IsActive { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? ParentConfigurationId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public VendorCompany VendorCompany { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public ManufacturerCompany ManufacturerCompany { get; set; }
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class ConfigurationQuestion
    {
        [DataMember(EmitDefaultValue=false)]
        public int Id { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? QuestionId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Question { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string SequenceNumber { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string FieldType { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string NumberOfDecimals { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Answer { get; set; }
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class VendorCompany
    {
        [DataMember(EmitDefaultValue=false)]
        public int Id { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Name { get; set; }
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class ManufacturerCompany
    {
        [DataMember(EmitDefaultValue=false)]
        public int Id { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Name { get; set; }
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class ConfigurationFindResult
    {
        [DataMember(EmitDefaultValue=false)]
        public int Id { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string ConfigurationName { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? ConfigurationTypeId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string ConfigurationType { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? CompanyId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string CompanyIdentifier { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? StatusId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Status { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string ContactName { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string SerialNumber { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string ModelNumber { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string TagNumber { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string WarrantyExpiration { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string InstalledBy { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool ClosedFlag { get; set; }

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
