/*
 * Converts records between the program's own model types and the managed-device web service's
 * types, plus one invoice search result from the invoice service into its local form. GetApi
 * methods build a new service object from a local one, and GetLocal methods build a local object
 * from a service one, copying properties one at a time. The larger mappers call the smaller ones
 * for nested parts. A managed device maps its device and billing info, device info maps its answer
 * list and its vendor and manufacturer companies, and the machine, server and workstation records
 * map each hard drive. Each method returns null for null input and keeps no state between calls.
 */
using System;
using DorteRen.ManagedDeviceApiService;
using DorteRen.InvoiceApiService;

namespace DorteRen
{
    internal partial class MappingHelper
    {
        #region InvoiceAPIMapper

        /// <summary>
        /// Builds a local invoice search result from the invoice service's version by assigning
        /// each of its twenty-two properties straight across. No rounding, formatting or checks
        /// happen in between, so the totals, dates, ids and text fields arrive exactly as the
        /// service object held them.
        /// </summary>
        internal SpecialInvoiceFindResult GetLocalSpecialInvoiceFindResult(InvoiceApiService.SpecialInvoiceFindResult specialInvoiceFindResult)
        {
            // A null service result gives null, not an empty local object, so callers must test
            // the returned value before reading its fields.
            if (specialInvoiceFindResult == null)
            {
                return null;
            }

            // The braces after this line open a plain statement block, not an object initializer.
            // The assignments inside run one after another on the already constructed object, and
            // every mapper below uses the same layout.
            SpecialInvoiceFindResult localSpecialInvoiceFindResult = new SpecialInvoiceFindResult();
            {
                localSpecialInvoiceFindResult.Id = specialInvoiceFindResult.Id;
                localSpecialInvoiceFindResult.InvoiceNumber = specialInvoiceFindResult.InvoiceNumber;
                localSpecialInvoiceFindResult.InvoiceDate = specialInvoiceFindResult.InvoiceDate;
                localSpecialInvoiceFindResult.CompanyId = specialInvoiceFindResult.CompanyId;
                localSpecialInvoiceFindResult.BillToCompanyId = specialInvoiceFindResult.BillToCompanyId;
                localSpecialInvoiceFindResult.AddressId = specialInvoiceFindResult.AddressId;
                localSpecialInvoiceFindResult.ApplyToType = specialInvoiceFindResult.ApplyToType;
                localSpecialInvoiceFindResult.ApplyToId = specialInvoiceFindResult.ApplyToId;
                // Total, InvoiceTotal and RemainingDownpayment are carried as three separate
                // fields. The mapper neither recomputes one from the others nor checks that they
                // agree.
                localSpecialInvoiceFindResult.Total = specialInvoiceFindResult.Total;
                localSpecialInvoiceFindResult.InvoiceTotal = specialInvoiceFindResult.InvoiceTotal;
                localSpecialInvoiceFindResult.RemainingDownpayment = specialInvoiceFindResult.RemainingDownpayment;
                localSpecialInvoiceFindResult.DueDate = specialInvoiceFindResult.DueDate;
                localSpecialInvoiceFindResult.CustomerPO = specialInvoiceFindResult.CustomerPO;
                localSpecialInvoiceFindResult.InvoiceTypeIdentifier = specialInvoiceFindResult.InvoiceTypeIdentifier;
                localSpecialInvoiceFindResult.InvoiceType = specialInvoiceFindResult.InvoiceType;
                localSpecialInvoiceFindResult.BillingStatusId = specialInvoiceFindResult.BillingStatusId;
                localSpecialInvoiceFindResult.BillingStatus = specialInvoiceFindResult.BillingStatus;
                // Closed and the billing status id and name are copied as given. Nothing here
                // checks that the status and the Closed flag are consistent.
                localSpecialInvoiceFindResult.Closed = specialInvoiceFindResult.Closed;
                localSpecialInvoiceFindResult.BillingTermsId = specialInvoiceFindResult.BillingTermsId;
                localSpecialInvoiceFindResult.BillingTerms = specialInvoiceFindResult.BillingTerms;
                localSpecialInvoiceFindResult.Taxable = specialInvoiceFindResult.Taxable;
                localSpecialInvoiceFindResult.Attention = specialInvoiceFindResult.Attention;
            }

            return localSpecialInvoiceFindResult;
        }

        #endregion


		#region ManagedDeviceMapper

        /// <summary>
        /// Builds a service-side managed device from a local one and recurses into the device and
        /// billing details. Type names without a namespace prefix are looked up in the enclosing
        /// DorteRen namespace before the imported namespaces are searched. That is why each service
        /// type is written out in full as ManagedDeviceApiService.Name.
        /// </summary>
        internal ManagedDeviceApiService.ManagedDevice GetApiManagedDevice(ManagedDevice managedDevice, ManagedDeviceApiService.ManagedDevice api2ManagedDevice)
        {
            if (managedDevice == null)
            {
                // Returning here for a null device means no nested mapper runs at all.
                return null;
            }

            ManagedDeviceApiService.ManagedDevice api1ManagedDevice = new ManagedDeviceApiService.ManagedDevice();
            {
                // Type and Level are assigned directly. They are not passed through the enum
                // helper that the managed group mappers use, so the two sides must already have
                // assignable types for this to compile.
                api1ManagedDevice.Type = managedDevice.Type;
                api1ManagedDevice.Level = managedDevice.Level;
                api1ManagedDevice.ManagedIdentifier = managedDevice.ManagedIdentifier;
                api1ManagedDevice.CompanyId = managedDevice.CompanyId;
                api1ManagedDevice.CompanyIdentifier = managedDevice.CompanyIdentifier;
                // A null Device is skipped rather than mapped. The new object's Device keeps
                // whatever its constructor set instead of being assigned null explicitly.
                if (managedDevice.Device != null)
                {
               			// One call here converts the whole device branch, because GetApiDeviceInfo
               			// in turn converts the answer list and the vendor and manufacturer
               			// companies.
               			api1ManagedDevice.Device = GetApiDeviceInfo(managedDevice.Device, new ManagedDeviceApiService.DeviceInfo());
                }

                // Billing follows the same rule as Device. Its mapper copies a flat set of ten
                // fields and calls nothing further, so this branch ends there.
                if (managedDevice.Billing != null)
                {
               			api1ManagedDevice.Billing = GetApiBillingInfo(managedDevice.Billing, new ManagedDeviceApiService.BillingInfo());
                }
            }

            return api1ManagedDevice;
        }

        /// <summary>
        /// Does the reverse of GetApiManagedDevice: it reads a service managed device and builds a
        /// local one. Device and Billing go through GetLocalDeviceInfo and GetLocalBillingInfo.
        /// Both directions touch the same five scalar fields and the same two nested parts, so a
        /// field added on one side needs a matching line on the other to survive a round trip.
        /// </summary>
        internal ManagedDevice GetLocalManagedDevice(ManagedDeviceApiService.ManagedDevice managedDevice)
        {
            if (managedDevice == null)
            {
                return null;
            }

            ManagedDevice localManagedDevice = new ManagedDevice();
            {
                localManagedDevice.Type = managedDevice.Type;
                localManagedDevice.Level = managedDevice.Level;
                localManagedDevice.ManagedIdentifier = managedDevice.ManagedIdentifier;
                localManagedDevice.CompanyId = managedDevice.CompanyId;
                localManagedDevice.CompanyIdentifier = managedDevice.CompanyIdentifier;
                // As in the outgoing direction, a missing Device or Billing leaves the local
                // property at its constructed value instead of assigning null.
                if (managedDevice.Device != null)
                {
                   			localManagedDevice.Device = GetLocalDeviceInfo(managedDevice.Device);
                }

                if (managedDevice.Billing != null)
                {
                   			localManagedDevice.Billing = GetLocalBillingInfo(managedDevice.Billing);
                }
            }

            return localManagedDevice;
        }



        /// <summary>
        /// Copies the device record into a new service DeviceInfo. It then converts the three
        /// nested parts: the answer list element by element, and the vendor and manufacturer
        /// companies through their own mappers. The backup counters, network fields and link fields
        /// are assigned without checks, so an empty or malformed value such as an IP address or MAC
        /// address is passed on unchanged.
        /// </summary>
        internal ManagedDeviceApiService.DeviceInfo GetApiDeviceInfo(DeviceInfo deviceInfo, ManagedDeviceApiService.DeviceInfo api2DeviceInfo)
        {
            if (deviceInfo == null)
            {
                // A null device gives null here, which is also what lets GetApiManagedDevice skip
                // the branch safely.
                return null;
            }

            ManagedDeviceApiService.DeviceInfo api1DeviceInfo = new ManagedDeviceApiService.DeviceInfo();
            {
                api1DeviceInfo.ConfigurationTypeId = deviceInfo.ConfigurationTypeId;
                api1DeviceInfo.DeviceName = deviceInfo.DeviceName;
                api1DeviceInfo.DeviceIdentifier = deviceInfo.DeviceIdentifier;
                api1DeviceInfo.MacAddress = deviceInfo.MacAddress;
                api1DeviceInfo.InstallDate = deviceInfo.InstallDate;
                api1DeviceInfo.InstalledBy = deviceInfo.InstalledBy;
                api1DeviceInfo.SerialNumber = deviceInfo.SerialNumber;
                api1DeviceInfo.ModelNumber = deviceInfo.ModelNumber;
                api1DeviceInfo.LastLoginName = deviceInfo.LastLoginName;
                api1DeviceInfo.BillFlag = deviceInfo.BillFlag;
                api1DeviceInfo.BackupSuccesses = deviceInfo.BackupSuccesses;
                api1DeviceInfo.BackupIncomplete = deviceInfo.BackupIncomplete;
                api1DeviceInfo.BackupFailed = deviceInfo.BackupFailed;
                api1DeviceInfo.BackupRestores = deviceInfo.BackupRestores;
                api1DeviceInfo.LastBackupDate = deviceInfo.LastBackupDate;
                api1DeviceInfo.BackupServerName = deviceInfo.BackupServerName;
                api1DeviceInfo.BackupBillableSpaceGb = deviceInfo.BackupBillableSpaceGb;
                // BackupProtectedDeviceList, and LocalHardDrives further down, are assigned
                // directly rather than rebuilt element by element like Answers. Whatever value the
                // local object holds is placed on the service object as it stands.
                api1DeviceInfo.BackupProtectedDeviceList = deviceInfo.BackupProtectedDeviceList;
                // BackupYear and BackupMonth are copied as two separate values. Nothing here
                // checks the month's range or relates them to LastBackupDate.
                api1DeviceInfo.BackupYear = deviceInfo.BackupYear;
                api1DeviceInfo.BackupMonth = deviceInfo.BackupMonth;
                api1DeviceInfo.VendorNotes = deviceInfo.VendorNotes;
                api1DeviceInfo.IPAddress = deviceInfo.IPAddress;
                api1DeviceInfo.DefaultGateway = deviceInfo.DefaultGateway;
                api1DeviceInfo.OSType = deviceInfo.OSType;
                api1DeviceInfo.OSInfo = deviceInfo.OSInfo;
                api1DeviceInfo.CPUSpeed = deviceInfo.CPUSpeed;
                api1DeviceInfo.RAM = deviceInfo.RAM;
                api1DeviceInfo.LocalHardDrives = deviceInfo.LocalHardDrives;
                // IsActive is copied independently of BillFlag; the mapper does not adjust one
                // based on the other.
                api1DeviceInfo.IsActive = deviceInfo.IsActive;
                api1DeviceInfo.ManagementLink = deviceInfo.ManagementLink;
                api1DeviceInfo.RemoteLink = deviceInfo.RemoteLink;
                api1DeviceInfo.PurchaseDate = deviceInfo.PurchaseDate;
                api1DeviceInfo.WarrantyExpiration = deviceInfo.WarrantyExpiration;
                api1DeviceInfo.TagNumber = deviceInfo.TagNumber;
                // Answers are rebuilt only when the list exists and has at least one entry. With
                // two answers, the service object gets a new list of two converted answers in the
                // same order. With a null or empty list, the service Answers property is never
                // assigned, so it keeps its constructed value rather than becoming an empty list.
                if (deviceInfo.Answers != null && deviceInfo.Answers.Count > 0)
                {
                    api1DeviceInfo.Answers = new System.Collections.Generic.List<ManagedDeviceApiService.ConfigurationAnswer>();
                    // Each entry goes through GetApiConfigurationAnswer, which returns null for
                    // null. A null entry is therefore kept in place rather than dropped: a list of
                    // three whose second entry is null yields three entries with null at index 1.
                    foreach (ConfigurationAnswer configurationAnswer in deviceInfo.Answers)
                    {
						api1DeviceInfo.Answers.Add(GetApiConfigurationAnswer(configurationAnswer, new ManagedDeviceApiService.ConfigurationAnswer()));
                    }
                }

                // These ids come after the loop, but the order does not matter, because each
                // assignment in this block writes a different property and none reads another's
                // result.
                api1DeviceInfo.AddressId = deviceInfo.AddressId;
                api1DeviceInfo.LocationId = deviceInfo.LocationId;
                api1DeviceInfo.BusinessUnitId = deviceInfo.BusinessUnitId;
                api1DeviceInfo.ContactId = deviceInfo.ContactId;
                api1DeviceInfo.ParentConfigurationId = deviceInfo.ParentConfigurationId;
                api1DeviceInfo.SlaName = deviceInfo.SlaName;
                // The vendor and manufacturer companies are optional. When absent they are
                // skipped, leaving the constructed value; when present, each is reduced to its Id
                // and Name by its mapper.
                if (deviceInfo.VendorCompany != null)
                {
            			api1DeviceInfo.VendorCompany = GetApiVendorCompany(deviceInfo.VendorCompany, new ManagedDeviceApiService.VendorCompany());
                }

                if (deviceInfo.ManufacturerCompany != null)
                {
            			api1DeviceInfo.ManufacturerCompany = GetApiManufacturerCompany(deviceInfo.ManufacturerCompany, new ManagedDeviceApiService.ManufacturerCompany());
                }
            }

            return api1DeviceInfo;
        }

        /// <summary>
        /// Does the reverse of GetApiDeviceInfo: it builds a local DeviceInfo from the service
        /// record using the same field list. The answers and the vendor and manufacturer companies
        /// go through the matching GetLocal mappers.
        /// </summary>
        internal DeviceInfo GetLocalDeviceInfo(ManagedDeviceApiService.DeviceInfo deviceInfo)
        {
            if (deviceInfo == null)
            {
                return null;
            }

            DeviceInfo localDeviceInfo = new DeviceInfo();
            {
                localDeviceInfo.ConfigurationTypeId = deviceInfo.ConfigurationTypeId;
                localDeviceInfo.DeviceName = deviceInfo.DeviceName;
                localDeviceInfo.DeviceIdentifier = deviceInfo.DeviceIdentifier;
                localDeviceInfo.MacAddress = deviceInfo.MacAddress;
                localDeviceInfo.InstallDate = deviceInfo.InstallDate;
                localDeviceInfo.InstalledBy = deviceInfo.InstalledBy;
                localDeviceInfo.SerialNumber = deviceInfo.SerialNumber;
                localDeviceInfo.ModelNumber = deviceInfo.ModelNumber;
                localDeviceInfo.LastLoginName = deviceInfo.LastLoginName;
                localDeviceInfo.BillFlag = deviceInfo.BillFlag;
                localDeviceInfo.BackupSuccesses = deviceInfo.BackupSuccesses;
                localDeviceInfo.BackupIncomplete = deviceInfo.BackupIncomplete;
                localDeviceInfo.BackupFailed = deviceInfo.BackupFailed;
                localDeviceInfo.BackupRestores = deviceInfo.BackupRestores;
                localDeviceInfo.LastBackupDate = deviceInfo.LastBackupDate;
                localDeviceInfo.BackupServerName = deviceInfo.BackupServerName;
                localDeviceInfo.BackupBillableSpaceGb = deviceInfo.BackupBillableSpaceGb;
                localDeviceInfo.BackupProtectedDeviceList = deviceInfo.BackupProtectedDeviceList;
                localDeviceInfo.BackupYear = deviceInfo.BackupYear;
                localDeviceInfo.BackupMonth = deviceInfo.BackupMonth;
                localDeviceInfo.VendorNotes = deviceInfo.VendorNotes;
                localDeviceInfo.IPAddress = deviceInfo.IPAddress;
                localDeviceInfo.DefaultGateway = deviceInfo.DefaultGateway;
                localDeviceInfo.OSType = deviceInfo.OSType;
                localDeviceInfo.OSInfo = deviceInfo.OSInfo;
                localDeviceInfo.CPUSpeed = deviceInfo.CPUSpeed;
                localDeviceInfo.RAM = deviceInfo.RAM;
                localDeviceInfo.LocalHardDrives = deviceInfo.LocalHardDrives;
                localDeviceInfo.IsActive = deviceInfo.IsActive;
                localDeviceInfo.ManagementLink = deviceInfo.ManagementLink;
                localDeviceInfo.RemoteLink = deviceInfo.RemoteLink;
                localDeviceInfo.PurchaseDate = deviceInfo.PurchaseDate;
                localDeviceInfo.WarrantyExpiration = deviceInfo.WarrantyExpiration;
                localDeviceInfo.TagNumber = deviceInfo.TagNumber;
                // The same presence test applies when reading from the service. An empty answer
                // list leaves the local Answers at its constructed value, and null entries come
                // through as null entries in the same positions.
                if (deviceInfo.Answers != null && deviceInfo.Answers.Count > 0)
                {
                    localDeviceInfo.Answers = new System.Collections.Generic.List<ConfigurationAnswer>();
                    foreach (ManagedDeviceApiService.ConfigurationAnswer configurationAnswer in deviceInfo.Answers)
                    {
						localDeviceInfo.Answers.Add(GetLocalConfigurationAnswer(configurationAnswer));
                    }
                }

                localDeviceInfo.AddressId = deviceInfo.AddressId;
                localDeviceInfo.LocationId = deviceInfo.LocationId;
                localDeviceInfo.BusinessUnitId = deviceInfo.BusinessUnitId;
                localDeviceInfo.ContactId = deviceInfo.ContactId;
                localDeviceInfo.ParentConfigurationId = deviceInfo.ParentConfigurationId;
                localDeviceInfo.SlaName = deviceInfo.SlaName;
                if (deviceInfo.VendorCompany != null)
                {
               			// Vendor and manufacturer are converted only when the service record
               			// carries them; otherwise the local properties are not assigned.
               			localDeviceInfo.VendorCompany = GetLocalVendorCompany(deviceInfo.VendorCompany);
                }

                if (deviceInfo.ManufacturerCompany != null)
                {
               			localDeviceInfo.ManufacturerCompany = GetLocalManufacturerCompany(deviceInfo.ManufacturerCompany);
                }
            }

            return localDeviceInfo;
        }

        /// <summary>
        /// Converts one answer, a question id with its value, into its service form, and is called
        /// once per list element by GetApiDeviceInfo. The value is copied as given, with no check
        /// against the question it answers.
        /// </summary>
        internal ManagedDeviceApiService.ConfigurationAnswer GetApiConfigurationAnswer(ConfigurationAnswer configurationAnswer, ManagedDeviceApiService.ConfigurationAnswer api2ConfigurationAnswer)
        {
            if (configurationAnswer == null)
            {
                return null;
            }

            ManagedDeviceApiService.ConfigurationAnswer api1ConfigurationAnswer = new ManagedDeviceApiService.ConfigurationAnswer();
            {
                api1ConfigurationAnswer.QuestionId = configurationAnswer.QuestionId;
                api1ConfigurationAnswer.Value = configurationAnswer.Value;
            }

            return api1ConfigurationAnswer;
        }

        /// <summary>
        /// Does the reverse of GetApiConfigurationAnswer and is used per element by
        /// GetLocalDeviceInfo. Returning null for null is what carries null list entries through
        /// unchanged.
        /// </summary>
        internal ConfigurationAnswer GetLocalConfigurationAnswer(ManagedDeviceApiService.ConfigurationAnswer configurationAnswer)
        {
            if (configurationAnswer == null)
            {
                return null;
            }

            ConfigurationAnswer localConfigurationAnswer = new ConfigurationAnswer();
            {
                localConfigurationAnswer.QuestionId = configurationAnswer.QuestionId;
                localConfigurationAnswer.Value = configurationAnswer.Value;
            }

            return localConfigurationAnswer;
        }

        /// <summary>
        /// Reduces a vendor company to Id and Name on a new service object. GetApiDeviceInfo calls
        /// it only after its own null check, so the null return here matters only for other
        /// callers.
        /// </summary>
        internal ManagedDeviceApiService.VendorCompany GetApiVendorCompany(VendorCompany vendorCompany, ManagedDeviceApiService.VendorCompany api2VendorCompany)
        {
            if (vendorCompany == null)
            {
                return null;
            }

            ManagedDeviceApiService.VendorCompany api1VendorCompany = new ManagedDeviceApiService.VendorCompany();
            {
                api1VendorCompany.Id = vendorCompany.Id;
                api1VendorCompany.Name = vendorCompany.Name;
            }

            return api1VendorCompany;
        }

        /// <summary>
        /// Does the reverse of GetApiVendorCompany, copying Id and Name into a new local
        /// VendorCompany.
        /// </summary>
        internal VendorCompany GetLocalVendorCompany(ManagedDeviceApiService.VendorCompany vendorCompany)
        {
            if (vendorCompany == null)
            {
                return null;
            }

            VendorCompany localVendorCompany = new VendorCompany();
            {
                localVendorCompany.Id = vendorCompany.Id;
                localVendorCompany.Name = vendorCompany.Name;
            }

            return localVendorCompany;
        }

        /// <summary>
        /// Copies a manufacturer company's Id and Name into a new service object, in the same shape
        /// as the vendor mapper.
        /// </summary>
        internal ManagedDeviceApiService.ManufacturerCompany GetApiManufacturerCompany(ManufacturerCompany manufacturerCompany, ManagedDeviceApiService.ManufacturerCompany api2ManufacturerCompany)
        {
            if (manufacturerCompany == null)
            {
                return null;
            }

            ManagedDeviceApiService.ManufacturerCompany api1ManufacturerCompany = new ManagedDeviceApiService.ManufacturerCompany();
            {
                api1ManufacturerCompany.Id = manufacturerCompany.Id;
                api1ManufacturerCompany.Name = manufacturerCompany.Name;
            }

            return api1ManufacturerCompany;
        }

        /// <summary>
        /// Does the reverse of GetApiManufacturerCompany over the same two fields.
        /// </summary>
        internal ManufacturerCompany GetLocalManufacturerCompany(ManagedDeviceApiService.ManufacturerCompany manufacturerCompany)
        {
            if (manufacturerCompany == null)
            {
                return null;
            }

            ManufacturerCompany localManufacturerCompany = new ManufacturerCompany();
            {
                localManufacturerCompany.Id = manufacturerCompany.Id;
                localManufacturerCompany.Name = manufacturerCompany.Name;
            }

            return localManufacturerCompany;
        }

        /// <summary>
        /// Copies the ten billing fields to a new service BillingInfo. Price, Cost and Quantity are
        /// passed separately, and the mapper computes no total or margin from them. BillingDate and
        /// CancelDate are copied without checking that one follows the other.
        /// </summary>
        internal ManagedDeviceApiService.BillingInfo GetApiBillingInfo(BillingInfo billingInfo, ManagedDeviceApiService.BillingInfo api2BillingInfo)
        {
            if (billingInfo == null)
            {
                return null;
            }

            ManagedDeviceApiService.BillingInfo api1BillingInfo = new ManagedDeviceApiService.BillingInfo();
            {
                api1BillingInfo.ProductId = billingInfo.ProductId;
                api1BillingInfo.AgreementTypeId = billingInfo.AgreementTypeId;
                api1BillingInfo.SerialNumber = billingInfo.SerialNumber;
                api1BillingInfo.Quantity = billingInfo.Quantity;
                api1BillingInfo.BillingDate = billingInfo.BillingDate;
                api1BillingInfo.CancelDate = billingInfo.CancelDate;
                api1BillingInfo.BillingDescription = billingInfo.BillingDescription;
                api1BillingInfo.SiteId = billingInfo.SiteId;
                api1BillingInfo.Price = billingInfo.Price;
                api1BillingInfo.Cost = billingInfo.Cost;
            }

            return api1BillingInfo;
        }

        /// <summary>
        /// Does the reverse of GetApiBillingInfo over the same ten fields and is used by
        /// GetLocalManagedDevice for the Billing branch.
        /// </summary>
        internal BillingInfo GetLocalBillingInfo(ManagedDeviceApiService.BillingInfo billingInfo)
        {
            if (billingInfo == null)
            {
                return null;
            }

            BillingInfo localBillingInfo = new BillingInfo();
            {
                localBillingInfo.ProductId = billingInfo.ProductId;
                localBillingInfo.AgreementTypeId = billingInfo.AgreementTypeId;
                localBillingInfo.SerialNumber = billingInfo.SerialNumber;
                localBillingInfo.Quantity = billingInfo.Quantity;
                localBillingInfo.BillingDate = billingInfo.BillingDate;
                localBillingInfo.CancelDate = billingInfo.CancelDate;
                localBillingInfo.BillingDescription = billingInfo.BillingDescription;
                localBillingInfo.SiteId = billingInfo.SiteId;
                localBillingInfo.Price = billingInfo.Price;
                localBillingInfo.Cost = billingInfo.Cost;
            }

            return localBillingInfo;
        }

        /// <summary>
        /// Copies a management solution's six fields to the service type. DeviceTypes is assigned
        /// directly rather than converted through GetEnumValue, as the single DeviceType of a
        /// managed group is, so both sides must declare it with assignable types for this to
        /// compile.
        /// </summary>
        internal ManagedDeviceApiService.ManagementSolution GetApiManagementSolution(ManagementSolution managementSolution, ManagedDeviceApiService.ManagementSolution api2ManagementSolution)
        {
            if (managementSolution == null)
            {
                return null;
            }

            ManagedDeviceApiService.ManagementSolution api1ManagementSolution = new ManagedDeviceApiService.ManagementSolution();
            {
                api1ManagementSolution.Id = managementSolution.Id;
                api1ManagementSolution.Name = managementSolution.Name;
                api1ManagementSolution.DefaultAgreementId = managementSolution.DefaultAgreementId;
                api1ManagementSolution.DeviceTypes = managementSolution.DeviceTypes;
                api1ManagementSolution.CompanyId = managementSolution.CompanyId;
                api1ManagementSolution.ManagedIdentifier = managementSolution.ManagedIdentifier;
            }

            return api1ManagementSolution;
        }

        /// <summary>
        /// Does the reverse of GetApiManagementSolution over the same six fields, with DeviceTypes
        /// again assigned directly.
        /// </summary>
        internal ManagementSolution GetLocalManagementSolution(ManagedDeviceApiService.ManagementSolution managementSolution)
        {
            if (managementSolution == null)
            {
                return null;
            }

            ManagementSolution localManagementSolution = new ManagementSolution();
            {
                localManagementSolution.Id = managementSolution.Id;
                localManagementSolution.Name = managementSolution.Name;
                localManagementSolution.DefaultAgreementId = managementSolution.DefaultAgreementId;
                localManagementSolution.DeviceTypes = managementSolution.DeviceTypes;
                localManagementSolution.CompanyId = managementSolution.CompanyId;
                localManagementSolution.ManagedIdentifier = managementSolution.ManagedIdentifier;
            }

            return localManagementSolution;
        }

        /// <summary>
        /// Builds a service managed group whose device type crosses between two distinct enum types
        /// as text. The local value is turned into a string with ToString and handed to
        /// GetEnumValue for the service DeviceTypes enum.
        /// </summary>
        internal ManagedDeviceApiService.ManagedGroup GetApiManagedGroup(ManagedGroup managedGroup, ManagedDeviceApiService.ManagedGroup api2ManagedGroup)
        {
            if (managedGroup == null)
            {
                return null;
            }

            ManagedDeviceApiService.ManagedGroup api1ManagedGroup = new ManagedDeviceApiService.ManagedGroup();
            {
               	// ToString yields the member name for a defined enum value and the number as text
               	// for an undefined one. The result therefore depends on how GetEnumValue treats
               	// that text, not on the two enums' numeric values matching.
               	api1ManagedGroup.DeviceType = GetEnumValue<ManagedDeviceApiService.DeviceTypes>(managedGroup.DeviceType.ToString());
                api1ManagedGroup.GroupIdentifier = managedGroup.GroupIdentifier;
            }

            return api1ManagedGroup;
        }

        /// <summary>
        /// Does the reverse of GetApiManagedGroup, taking the service DeviceTypes value to the
        /// local enum through the same text route.
        /// </summary>
        internal ManagedGroup GetLocalManagedGroup(ManagedDeviceApiService.ManagedGroup managedGroup)
        {
            if (managedGroup == null)
            {
                return null;
            }

            ManagedGroup localManagedGroup = new ManagedGroup();
            {
               	// Renaming a member in either enum changes the text passed here, so members on
               	// both sides stay linked only by their names.
               	localManagedGroup.DeviceType = GetEnumValue<DeviceTypes>(managedGroup.DeviceType.ToString());
                localManagedGroup.GroupIdentifier = managedGroup.GroupIdentifier;
            }

            return localManagedGroup;
        }

        /// <summary>
        /// Copies a managed machine record to the service type: twenty-one properties, with the
        /// hard drive list rebuilt through GetApiHardDrive. The server and workstation mappers
        /// below repeat the same property list line for line, so the three stay in step only if
        /// they are edited together.
        /// </summary>
        internal ManagedDeviceApiService.ManagedMachineData GetApiManagedMachineData(ManagedMachineData managedMachineData, ManagedDeviceApiService.ManagedMachineData api2ManagedMachineData)
        {
            if (managedMachineData == null)
            {
                return null;
            }

            ManagedDeviceApiService.ManagedMachineData api1ManagedMachineData = new ManagedDeviceApiService.ManagedMachineData();
            {
                api1ManagedMachineData.GroupIdentifier = managedMachineData.GroupIdentifier;
                api1ManagedMachineData.DeviceIdentifier = managedMachineData.DeviceIdentifier;
                api1ManagedMachineData.ComputerName = managedMachineData.ComputerName;
                api1ManagedMachineData.SerialNumber = managedMachineData.SerialNumber;
                api1ManagedMachineData.DateInstalled = managedMachineData.DateInstalled;
                api1ManagedMachineData.ModelNumber = managedMachineData.ModelNumber;
                api1ManagedMachineData.IPAddress = managedMachineData.IPAddress;
                api1ManagedMachineData.DefaultGatewayIPAddress = managedMachineData.DefaultGatewayIPAddress;
                api1ManagedMachineData.OSType = managedMachineData.OSType;
                api1ManagedMachineData.OSInfo = managedMachineData.OSInfo;
                api1ManagedMachineData.ProcessorDescription = managedMachineData.ProcessorDescription;
                api1ManagedMachineData.RamSize = managedMachineData.RamSize;
                // Drives are converted only for a non-empty list. Two drives give a new list of
                // two service drives in the same order. A null or empty list leaves the service
                // HardDrives unassigned, and a null entry becomes a null entry.
                if (managedMachineData.HardDrives != null && managedMachineData.HardDrives.Count > 0)
                {
                    api1ManagedMachineData.HardDrives = new System.Collections.Generic.List<ManagedDeviceApiService.HardDrive>();
                    foreach (HardDrive hardDrive in managedMachineData.HardDrives)
                    {
						api1ManagedMachineData.HardDrives.Add(GetApiHardDrive(hardDrive, new ManagedDeviceApiService.HardDrive()));
                    }
                }

                api1ManagedMachineData.LastUsernameLogin = managedMachineData.LastUsernameLogin;
                api1ManagedMachineData.ManagementLink = managedMachineData.ManagementLink;
                api1ManagedMachineData.RemoteLink = managedMachineData.RemoteLink;
                api1ManagedMachineData.IsActive = managedMachineData.IsActive;
                api1ManagedMachineData.WarrantyExpirationDate = managedMachineData.WarrantyExpirationDate;
                api1ManagedMachineData.MacAddress = managedMachineData.MacAddress;
                api1ManagedMachineData.CustomField = managedMachineData.CustomField;
                // BillThisMachine and IsActive are copied independently; the mapper does not
                // change one based on the other.
                api1ManagedMachineData.BillThisMachine = managedMachineData.BillThisMachine;
            }

            return api1ManagedMachineData;
        }

        /// <summary>
        /// Does the reverse of GetApiManagedMachineData, rebuilding the drive list through
        /// GetLocalHardDrive under the same non-empty rule.
        /// </summary>
        internal ManagedMachineData GetLocalManagedMachineData(ManagedDeviceApiService.ManagedMachineData managedMachineData)
        {
            if (managedMachineData == null)
            {
                return null;
            }

            ManagedMachineData localManagedMachineData = new ManagedMachineData();
            {
                localManagedMachineData.GroupIdentifier = managedMachineData.GroupIdentifier;
                localManagedMachineData.DeviceIdentifier = managedMachineData.DeviceIdentifier;
                localManagedMachineData.ComputerName = managedMachineData.ComputerName;
                localManagedMachineData.SerialNumber = managedMachineData.SerialNumber;
                localManagedMachineData.DateInstalled = managedMachineData.DateInstalled;
                localManagedMachineData.ModelNumber = managedMachineData.ModelNumber;
                localManagedMachineData.IPAddress = managedMachineData.IPAddress;
                localManagedMachineData.DefaultGatewayIPAddress = managedMachineData.DefaultGatewayIPAddress;
                localManagedMachineData.OSType = managedMachineData.OSType;
                localManagedMachineData.OSInfo = managedMachineData.OSInfo;
                localManagedMachineData.ProcessorDescription = managedMachineData.ProcessorDescription;
                localManagedMachineData.RamSize = managedMachineData.RamSize;
                if (managedMachineData.HardDrives != null && managedMachineData.HardDrives.Count > 0)
                {
                    // A new local list is created only inside this branch, so an empty service
                    // list never produces an empty local list.
                    localManagedMachineData.HardDrives = new System.Collections.Generic.List<HardDrive>();
                    foreach (ManagedDeviceApiService.HardDrive hardDrive in managedMachineData.HardDrives)
                    {
						localManagedMachineData.HardDrives.Add(GetLocalHardDrive(hardDrive));
                    }
                }

                localManagedMachineData.LastUsernameLogin = managedMachineData.LastUsernameLogin;
                localManagedMachineData.ManagementLink = managedMachineData.ManagementLink;
                localManagedMachineData.RemoteLink = managedMachineData.RemoteLink;
                localManagedMachineData.IsActive = managedMachineData.IsActive;
                localManagedMachineData.WarrantyExpirationDate = managedMachineData.WarrantyExpirationDate;
                localManagedMachineData.MacAddress = managedMachineData.MacAddress;
                localManagedMachineData.CustomField = managedMachineData.CustomField;
                localManagedMachineData.BillThisMachine = managedMachineData.BillThisMachine;
            }

            return localManagedMachineData;
        }

        /// <summary>
        /// Copies one drive's letter and its free and total space with no unit conversion. A drive
        /// with FreeSpaceMb 500 and TotalSpaceMb 2048 arrives with those same two numbers, and
        /// nothing checks that free space fits within total.
        /// </summary>
        internal ManagedDeviceApiService.HardDrive GetApiHardDrive(HardDrive hardDrive, ManagedDeviceApiService.HardDrive api2HardDrive)
        {
            if (hardDrive == null)
            {
                return null;
            }

            ManagedDeviceApiService.HardDrive api1HardDrive = new ManagedDeviceApiService.HardDrive();
            {
                api1HardDrive.DriveLetter = hardDrive.DriveLetter;
                api1HardDrive.FreeSpaceMb = hardDrive.FreeSpaceMb;
                api1HardDrive.TotalSpaceMb = hardDrive.TotalSpaceMb;
            }

            return api1HardDrive;
        }

        /// <summary>
        /// Does the reverse of GetApiHardDrive over the same three fields. It is used per element
        /// by the three record mappers that carry drive lists.
        /// </summary>
        internal HardDrive GetLocalHardDrive(ManagedDeviceApiService.HardDrive hardDrive)
        {
            if (hardDrive == null)
            {
                return null;
            }

            HardDrive localHardDrive = new HardDrive();
            {
                localHardDrive.DriveLetter = hardDrive.DriveLetter;
                localHardDrive.FreeSpaceMb = hardDrive.FreeSpaceMb;
                localHardDrive.TotalSpaceMb = hardDrive.TotalSpaceMb;
            }

            return localHardDrive;
        }

        /// <summary>
        /// Applies the same mapping as GetApiManagedMachineData to the server record type. The
        /// property list, and the rule that HardDrives is rebuilt only when non-empty, match it
        /// exactly.
        /// </summary>
        internal ManagedDeviceApiService.ManagedServersData GetApiManagedServersData(ManagedServersData managedServersData, ManagedDeviceApiService.ManagedServersData api2ManagedServersData)
        {
            if (managedServersData == null)
            {
                return null;
            }

            ManagedDeviceApiService.ManagedServersData api1ManagedServersData = new ManagedDeviceApiService.ManagedServersData();
            {
                api1ManagedServersData.GroupIdentifier = managedServersData.GroupIdentifier;
                api1ManagedServersData.DeviceIdentifier = managedServersData.DeviceIdentifier;
                api1ManagedServersData.ComputerName = managedServersData.ComputerName;
                api1ManagedServersData.SerialNumber = managedServersData.SerialNumber;
                api1ManagedServersData.DateInstalled = managedServersData.DateInstalled;
                api1ManagedServersData.ModelNumber = managedServersData.ModelNumber;
                api1ManagedServersData.IPAddress = managedServersData.IPAddress;
                api1ManagedServersData.DefaultGatewayIPAddress = managedServersData.DefaultGatewayIPAddress;
                api1ManagedServersData.OSType = managedServersData.OSType;
                api1ManagedServersData.OSInfo = managedServersData.OSInfo;
                api1ManagedServersData.ProcessorDescription = managedServersData.ProcessorDescription;
                api1ManagedServersData.RamSize = managedServersData.RamSize;
                // As for machines, an empty or null drive list is skipped, and each drive goes
                // through GetApiHardDrive, which keeps null entries as nulls.
                if (managedServersData.HardDrives != null && managedServersData.HardDrives.Count > 0)
                {
                    api1ManagedServersData.HardDrives = new System.Collections.Generic.List<ManagedDeviceApiService.HardDrive>();
                    foreach (HardDrive hardDrive in managedServersData.HardDrives)
                    {
						api1ManagedServersData.HardDrives.Add(GetApiHardDrive(hardDrive, new ManagedDeviceApiService.HardDrive()));
                    }
                }

                api1ManagedServersData.LastUsernameLogin = managedServersData.LastUsernameLogin;
                api1ManagedServersData.ManagementLink = managedServersData.ManagementLink;
                api1ManagedServersData.RemoteLink = managedServersData.RemoteLink;
                api1ManagedServersData.IsActive = managedServersData.IsActive;
                api1ManagedServersData.WarrantyExpirationDate = managedServersData.WarrantyExpirationDate;
                api1ManagedServersData.MacAddress = managedServersData.MacAddress;
                api1ManagedServersData.CustomField = managedServersData.CustomField;
                api1ManagedServersData.BillThisMachine = managedServersData.BillThisMachine;
            }

            return api1ManagedServersData;
        }

        /// <summary>
        /// Does the reverse of GetApiManagedServersData, with drives converted through
        /// GetLocalHardDrive.
        /// </summary>
        internal ManagedServersData GetLocalManagedServersData(ManagedDeviceApiService.ManagedServersData managedServersData)
        {
            if (managedServersData == null)
            {
                return null;
            }

            ManagedServersData localManagedServersData = new ManagedServersData();
            {
                localManagedServersData.GroupIdentifier = managedServersData.GroupIdentifier;
                localManagedServersData.DeviceIdentifier = managedServersData.DeviceIdentifier;
                localManagedServersData.ComputerName = managedServersData.ComputerName;
                localManagedServersData.SerialNumber = managedServersData.SerialNumber;
                localManagedServersData.DateInstalled = managedServersData.DateInstalled;
                localManagedServersData.ModelNumber = managedServersData.ModelNumber;
                localManagedServersData.IPAddress = managedServersData.IPAddress;
                localManagedServersData.DefaultGatewayIPAddress = managedServersData.DefaultGatewayIPAddress;
                localManagedServersData.OSType = managedServersData.OSType;
                localManagedServersData.OSInfo = managedServersData.OSInfo;
                localManagedServersData.ProcessorDescription = managedServersData.ProcessorDescription;
                localManagedServersData.RamSize = managedServersData.RamSize;
                // The local drive list is built only for a non-empty service list; otherwise the
                // local HardDrives keeps its constructed value.
                if (managedServersData.HardDrives != null && managedServersData.HardDrives.Count > 0)
                {
                    localManagedServersData.HardDrives = new System.Collections.Generic.List<HardDrive>();
                    foreach (ManagedDeviceApiService.HardDrive hardDrive in managedServersData.HardDrives)
                    {
						localManagedServersData.HardDrives.Add(GetLocalHardDrive(hardDrive));
                    }
                }

                localManagedServersData.LastUsernameLogin = managedServersData.LastUsernameLogin;
                localManagedServersData.ManagementLink = managedServersData.ManagementLink;
                localManagedServersData.RemoteLink = managedServersData.RemoteLink;
                localManagedServersData.IsActive = managedServersData.IsActive;
                localManagedServersData.WarrantyExpirationDate = managedServersData.WarrantyExpirationDate;
                localManagedServersData.MacAddress = managedServersData.MacAddress;
                localManagedServersData.CustomField = managedServersData.CustomField;
                localManagedServersData.BillThisMachine = managedServersData.BillThisMachine;
            }

            return localManagedServersData;
        }

        /// <summary>
        /// Applies the same mapping as GetApiManagedMachineData to the workstation record type,
        /// with the same twenty-one properties and the same drive list handling.
        /// </summary>
        internal ManagedDeviceApiService.ManagedWorkstationsData GetApiManagedWorkstationsData(ManagedWorkstationsData managedWorkstationsData, ManagedDeviceApiService.ManagedWorkstationsData api2ManagedWorkstationsData)
        {
            if (managedWorkstationsData == null)
            {
                return null;
            }

            ManagedDeviceApiService.ManagedWorkstationsData api1ManagedWorkstationsData = new ManagedDeviceApiService.ManagedWorkstationsData();
            {
                api1ManagedWorkstationsData.GroupIdentifier = managedWorkstationsData.GroupIdentifier;
                api1ManagedWorkstationsData.DeviceIdentifier = managedWorkstationsData.DeviceIdentifier;
                api1ManagedWorkstationsData.ComputerName = managedWorkstationsData.ComputerName;
                api1ManagedWorkstationsData.SerialNumber = managedWorkstationsData.SerialNumber;
                api1ManagedWorkstationsData.DateInstalled = managedWorkstationsData.DateInstalled;
                api1ManagedWorkstationsData.ModelNumber = managedWorkstationsData.ModelNumber;
                api1ManagedWorkstationsData.IPAddress = managedWorkstationsData.IPAddress;
                api1ManagedWorkstationsData.DefaultGatewayIPAddress = managedWorkstationsData.DefaultGatewayIPAddress;
                api1ManagedWorkstationsData.OSType = managedWorkstationsData.OSType;
                api1ManagedWorkstationsData.OSInfo = managedWorkstationsData.OSInfo;
                api1ManagedWorkstationsData.ProcessorDescription = managedWorkstationsData.ProcessorDescription;
                api1ManagedWorkstationsData.RamSize = managedWorkstationsData.RamSize;
                // Drive entries are converted one by one, in order, through GetApiHardDrive.
                if (managedWorkstationsData.HardDrives != null && managedWorkstationsData.HardDrives.Count > 0)
                {
                    api1ManagedWorkstationsData.HardDrives = new System.Collections.Generic.List<ManagedDeviceApiService.HardDrive>();
                    foreach (HardDrive hardDrive in managedWorkstationsData.HardDrives)
                    {
						api1ManagedWorkstationsData.HardDrives.Add(GetApiHardDrive(hardDrive, new ManagedDeviceApiService.HardDrive()));
                    }
                }

                api1ManagedWorkstationsData.LastUsernameLogin = managedWorkstationsData.LastUsernameLogin;
                api1ManagedWorkstationsData.ManagementLink = managedWorkstationsData.ManagementLink;
                api1ManagedWorkstationsData.RemoteLink = managedWorkstationsData.RemoteLink;
                api1ManagedWorkstationsData.IsActive = managedWorkstationsData.IsActive;
                api1ManagedWorkstationsData.WarrantyExpirationDate = managedWorkstationsData.WarrantyExpirationDate;
                api1ManagedWorkstationsData.MacAddress = managedWorkstationsData.MacAddress;
                api1ManagedWorkstationsData.CustomField = managedWorkstationsData.CustomField;
                api1ManagedWorkstationsData.BillThisMachine = managedWorkstationsData.BillThisMachine;
            }

            return api1ManagedWorkstationsData;
        }

        /// <summary>
        /// Does the reverse of GetApiManagedWorkstationsData, rebuilding drives through
        /// GetLocalHardDrive only when the service list has entries.
        /// </summary>
        internal ManagedWorkstationsData GetLocalManagedWorkstationsData(ManagedDeviceApiService.ManagedWorkstationsData managedWorkstationsData)
        {
            if (managedWorkstationsData == null)
            {
                return null;
            }

            ManagedWorkstationsData localManagedWorkstationsData = new ManagedWorkstationsData();
            {
                localManagedWorkstationsData.GroupIdentifier = managedWorkstationsData.GroupIdentifier;
                localManagedWorkstationsData.DeviceIdentifier = managedWorkstationsData.DeviceIdentifier;
                localManagedWorkstationsData.ComputerName = managedWorkstationsData.ComputerName;
                localManagedWorkstationsData.SerialNumber = managedWorkstationsData.SerialNumber;
                localManagedWorkstationsData.DateInstalled = managedWorkstationsData.DateInstalled;
                localManagedWorkstationsData.ModelNumber = managedWorkstationsData.ModelNumber;
                localManagedWorkstationsData.IPAddress = managedWorkstationsData.IPAddress;
                localManagedWorkstationsData.DefaultGatewayIPAddress = managedWorkstationsData.DefaultGatewayIPAddress;
                localManagedWorkstationsData.OSType = managedWorkstationsData.OSType;
                localManagedWorkstationsData.OSInfo = managedWorkstationsData.OSInfo;
                localManagedWorkstationsData.ProcessorDescription = managedWorkstationsData.ProcessorDescription;
                localManagedWorkstationsData.RamSize = managedWorkstationsData.RamSize;
                if (managedWorkstationsData.HardDrives != null && managedWorkstationsData.HardDrives.Count > 0)
                {
                    localManagedWorkstationsData.HardDrives = new System.Collections.Generic.List<HardDrive>();
                    foreach (ManagedDeviceApiService.HardDrive hardDrive in managedWorkstationsData.HardDrives)
                    {
						localManagedWorkstationsData.HardDrives.Add(GetLocalHardDrive(hardDrive));
                    }
                }

                localManagedWorkstationsData.LastUsernameLogin = managedWorkstationsData.LastUsernameLogin;
                localManagedWorkstationsData.ManagementLink = managedWorkstationsData.ManagementLink;
                localManagedWorkstationsData.RemoteLink = managedWorkstationsData.RemoteLink;
                localManagedWorkstationsData.IsActive = managedWorkstationsData.IsActive;
                localManagedWorkstationsData.WarrantyExpirationDate = managedWorkstationsData.WarrantyExpirationDate;
                localManagedWorkstationsData.MacAddress = managedWorkstationsData.MacAddress;
                localManagedWorkstationsData.CustomField = managedWorkstationsData.CustomField;
                localManagedWorkstationsData.BillThisMachine = managedWorkstationsData.BillThisMachine;
            }

            return localManagedWorkstationsData;
        }

        /// <summary>
        /// Copies a domain's spam, virus and message counters to the service type. The last-30-days
        /// and year-to-date figures are separate fields copied as given. Nothing here derives one
        /// from the other or checks that a 30-day count stays at or below its year-to-date count.
        /// </summary>
        internal ManagedDeviceApiService.SpamStatsDomainData GetApiSpamStatsDomainData(SpamStatsDomainData spamStatsDomainData, ManagedDeviceApiService.SpamStatsDomainData api2SpamStatsDomainData)
        {
            if (spamStatsDomainData == null)
            {
                return null;
            }

            ManagedDeviceApiService.SpamStatsDomainData api1SpamStatsDomainData = new ManagedDeviceApiService.SpamStatsDomainData();
            {
                api1SpamStatsDomainData.DomainName = spamStatsDomainData.DomainName;
                api1SpamStatsDomainData.SpamRemovedLast30Days = spamStatsDomainData.SpamRemovedLast30Days;
                api1SpamStatsDomainData.SpamRemovedYTD = spamStatsDomainData.SpamRemovedYTD;
                // The virus and message counters follow the same pattern as the spam counters:
                // each pair is copied as two unrelated values.
                api1SpamStatsDomainData.EmailVirusesRemovedLast30Days = spamStatsDomainData.EmailVirusesRemovedLast30Days;
                api1SpamStatsDomainData.EmailVirusesRemovedYTD = spamStatsDomainData.EmailVirusesRemovedYTD;
                api1SpamStatsDomainData.AccountMessagesLast30Days = spamStatsDomainData.AccountMessagesLast30Days;
                api1SpamStatsDomainData.AccountMessagesYTD = spamStatsDomainData.AccountMessagesYTD;
                api1SpamStatsDomainData.TotalMessagesLast30Days = spamStatsDomainData.TotalMessagesLast30Days;
                api1SpamStatsDomainData.TotalMessagesYTD = spamStatsDomainData.TotalMessagesYTD;
            }

            return api1SpamStatsDomainData;
        }

		#endregion
    }
}
