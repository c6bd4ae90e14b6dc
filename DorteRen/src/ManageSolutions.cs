/*
 * Data for a managed device. A ManagedDevice ties a company, given by id or by identifier, to a
 * DeviceInfo describing the hardware and a BillingInfo describing how it is charged. DeviceInfo
 * can also carry configuration answers as question-id and value pairs, along with vendor and
 * manufacturer companies. ManagementSolution is a separate record that links a named solution to a
 * company and a default agreement. None of these types has behavior, so unset nested objects and
 * lists stay null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;

namespace DorteRen
{
    /// MAIN OBJECTS (Used for CREATING new accounts from the sdk)
    public class ManagedDevice
    {
        public string Type { get; set; }
        public string Level { get; set; }
        public string ManagedIdentifier { get; set; }
        /// <summary>
        /// Both CompanyId and CompanyIdentifier are optional. Nothing in this class requires either
        /// one or checks that they name the same company.
        /// </summary>
        public int? CompanyId { get; set; }
        public string CompanyIdentifier { get; set; }
        /// <summary>
        /// Device and Billing are null until assigned, so readers must check them before using
        /// their members.
        /// </summary>
        public DeviceInfo Device { get; set; }
        public BillingInfo Billing { get; set; }
     
    }



    /// SUPPORTING OBJECTS

    // Device Type
    public class DeviceInfo
    {
        public int? ConfigurationTypeId { get; set; }
        public string DeviceName { get; set; }
        public string DeviceIdentifier { get; set; }
        public string MacAddress { get; set; }
        public DateTime? InstallDate { get; set; }
        public string InstalledBy { get; set; }
        public string SerialNumber { get; set; }
        public string ModelNumber { get; set; }
        public string LastLoginName { get; set; }
        public bool? BillFlag { get; set; }
        public int? BackupSuccesses { get; set; }
        public int? BackupIncomplete { get; set; }
        public int? BackupFailed { get; set; }
        public int? BackupRestores { get; set; }
        public DateTime? LastBackupDate { get; set; }
        public string BackupServerName { get; set; }
        public decimal? BackupBillableSpaceGb { get; set; }
        public string BackupProtectedDeviceList { get; set; }
        public int? BackupYear { get; set; }
        public int? BackupMonth { get; set; }
        public string VendorNotes { get; set; }
        public string IPAddress { get; set; }
        public string DefaultGateway { get; set; }
        public string OSType { get; set; }
        public string OSInfo { get; set; }
        public string CPUSpeed { get; set; }
        /// <summary>
        /// Hardware sizes such as RAM and LocalHardDrives are plain strings, so no unit or number
        /// format is enforced here.
        /// </summary>
        public string RAM { get; set; }
        public string LocalHardDrives { get; set; }
        public bool? IsActive { get; set; }
        public string ManagementLink { get; set; }
        public string RemoteLink { get; set; }
        public DateTime? PurchaseDate { get; set; }
        public DateTime? WarrantyExpiration { get; set; }
        public string TagNumber { get; set; }
        /// <summary>
        /// Each answer pairs a QuestionId with a string Value. The list is null unless set, and
        /// nothing prevents two answers for the same question.
        /// </summary>
        public List<ConfigurationAnswer> Answers { get; set; }
        public int? AddressId { get; set; }
        public int? LocationId { get; set; }
        public int? BusinessUnitId { get; set; }
        public int? ContactId { get; set; }
        public int? ParentConfigurationId { get; set; }
        public string SlaName { get; set; }
        public VendorCompany VendorCompany { get; set; }
        public ManufacturerCompany ManufacturerCompany { get; set; }
    }

    public class ConfigurationAnswer
    {
        public int QuestionId { get; set; }
        public string Value { get; set; }
    }

    
    // Billing Type
    public class BillingInfo
    {
        public int? ProductId { get; set; }
        public int? AgreementTypeId { get; set; }
        public string SerialNumber { get; set; }
        public decimal? Quantity { get; set; }
        public DateTime? BillingDate { get; set; }
        public DateTime? CancelDate { get; set; }
        public string BillingDescription { get; set; }
        /// <summary>
        /// SiteId, Price and Cost are non-nullable and read 0 when unset, while the other billing
        /// fields are nullable and read null.
        /// </summary>
        public int SiteId { get; set; }
        public decimal Price { get; set; }
        public decimal Cost { get; set; }
    }

    public class ManagementSolution
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int DefaultAgreementId { get; set; }
        /// <summary>
        /// Held as one string rather than a list, with no separator format defined here.
        /// </summary>
        public string DeviceTypes { get; set; }
        public int CompanyId { get; set; }
        public string ManagedIdentifier { get; set; }
    }
}
