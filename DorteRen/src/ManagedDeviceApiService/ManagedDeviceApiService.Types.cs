// The ManagedDeviceApiService service reference's data types that the mapping helper names.
namespace DorteRen.ManagedDeviceApiService
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract(Namespace="http://velriren.com")]
    public partial class ManagedDevice
    {
        [DataMember(EmitDefaultValue=false)]
        public string Type { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Level { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string ManagedIdentifier { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? CompanyId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string CompanyIdentifier { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DeviceInfo Device { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public BillingInfo Billing { get; set; }
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class DeviceInfo
    {
        [DataMember(EmitDefaultValue=false)]
        public int? ConfigurationTypeId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string DeviceName { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string DeviceIdentifier { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string MacAddress { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime? InstallDate { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string InstalledBy { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string SerialNumber { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string ModelNumber { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string LastLoginName { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool? BillFlag { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? BackupSuccesses { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? BackupIncomplete { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? BackupFailed { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? BackupRestores { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime? LastBackupDate { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string BackupServerName { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public decimal? BackupBillableSpaceGb { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string BackupProtectedDeviceList { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? BackupYear { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? BackupMonth { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string VendorNotes { get; set; }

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
        public bool? IsActive { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string ManagementLink { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string RemoteLink { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime? PurchaseDate { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime? WarrantyExpiration { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string TagNumber { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public List<ConfigurationAnswer> Answers { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? AddressId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? LocationId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? BusinessUnitId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? ContactId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? ParentConfigurationId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string SlaName { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public VendorCompany VendorCompany { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public ManufacturerCompany ManufacturerCompany { get; set; }
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class ConfigurationAnswer
    {
        [DataMember(EmitDefaultValue=false)]
        public int QuestionId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Value { get; set; }
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class BillingInfo
    {
        [DataMember(EmitDefaultValue=false)]
        public int? ProductId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? AgreementTypeId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string SerialNumber { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public decimal? Quantity { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime? BillingDate { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime? CancelDate { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string BillingDescription { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int SiteId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public decimal Price { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public decimal Cost { get; set; }
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class ManagementSolution
    {
        [DataMember(EmitDefaultValue=false)]
        public int Id { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Name { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int DefaultAgreementId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string DeviceTypes { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int CompanyId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string ManagedIdentifier { get; set; }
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
    public partial class ManagedGroup
    {
        [DataMember(EmitDefaultValue=false)]
        public DeviceTypes DeviceType { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string GroupIdentifier { get; set; }
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class ManagedMachineData
    {
        [DataMember(EmitDefaultValue=false)]
        public string GroupIdentifier { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string DeviceIdentifier { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string ComputerName { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string SerialNumber { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string DateInstalled { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string ModelNumber { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string IPAddress { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string DefaultGatewayIPAddress { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string OSType { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string OSInfo { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string ProcessorDescription { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string RamSize { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public List<HardDrive> HardDrives { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string LastUsernameLogin { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string ManagementLink { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string RemoteLink { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Boolean IsActive { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime? WarrantyExpirationDate { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string MacAddress { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string CustomField { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Boolean? BillThisMachine { get; set; }
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class HardDrive
    {
        [DataMember(EmitDefaultValue=false)]
        public string DriveLetter { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public long FreeSpaceMb { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public long TotalSpaceMb { get; set; }
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class ManagedServersData : ManagedMachineData
    {
        [DataMember(EmitDefaultValue=false)]
        public string GroupIdentifier { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string DeviceIdentifier { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string ComputerName { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string SerialNumber { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string DateInstalled { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string ModelNumber { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string IPAddress { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string DefaultGatewayIPAddress { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string OSType { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string OSInfo { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string ProcessorDescription { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string RamSize { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public List<HardDrive> HardDrives { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string LastUsernameLogin { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string ManagementLink { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string RemoteLink { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Boolean IsActive { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime? WarrantyExpirationDate { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string MacAddress { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string CustomField { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Boolean? BillThisMachine { get; set; }
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class ManagedWorkstationsData : ManagedMachineData
    {
        [DataMember(EmitDefaultValue=false)]
        public string GroupIdentifier { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string DeviceIdentifier { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string ComputerName { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string SerialNumber { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string DateInstalled { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string ModelNumber { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string IPAddress { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string DefaultGatewayIPAddress { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string OSType { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string OSInfo { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string ProcessorDescription { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string RamSize { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Collections.Generic.List<HardDrive> HardDrives { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string LastUsernameLogin { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string ManagementLink { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string RemoteLink { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool IsActive { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Nullable<System.DateTime> WarrantyExpirationDate { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string MacAddress { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string CustomField { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Nullable<bool> BillThisMachine { get; set; }
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class SpamStatsDomainData
    {
        [DataMember(EmitDefaultValue=false)]
        public string DomainName { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int SpamRemovedLast30Days { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int SpamRemovedYTD { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int EmailVirusesRemovedLast30Days { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int EmailVirusesRemovedYTD { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int AccountMessagesLast30Days { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int AccountMessagesYTD { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int TotalMessagesLast30Days { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int TotalMessagesYTD { get; set; }
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class ManagementSummaryReport
    {
        [DataMember(EmitDefaultValue=false)]
        public string GroupIdentifier { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string DeviceType { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int SNMPMachines { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int TotalWorkstations { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int TotalServers { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int TotalWindowsServers { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int TotalWindowsWorkstations { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int TotalManagedMachines { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int ServersOffline { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int ServersDiskSpaceLow { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int FailedBackupJobs { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int TotalNotifications { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int SuccessfulBackupJobs { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int ServerAvailability { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int VirusesRemoved { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int SpywareItemsRemoved { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int WindowsPatchesInstalled { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int DiskCleanups { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int DiskDefragmentations { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int FullyPatchedMachines { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int MissingOneTwoPatchesMachines { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int MissingThreeFivePatchesMachines { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int MissingMoreFivePatchesMachines { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int MissingUnscannedPatchesMachines { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string AlertsGenerated { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public float InternetConnectivity { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int DiskSpaceCleanedMb { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string MissingSecurityPatches { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public float CPUUtilization { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public float MemoryUtilization { get; set; }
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
}
