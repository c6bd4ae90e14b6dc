/*
 * Converts records between the local SDK types in this namespace and the service types of the
 * managed-device, member and opportunity services, in both directions. Each GetApi method turns a
 * local object into a service object, and each GetLocal method does the reverse. Each copies the
 * properties one by one into a freshly built target and returns null for a null source. Nested
 * objects and lists are handed to the matching helper on this class, so an Opportunity converts
 * its addresses, notes, items (and through them bundle components), forecast details, custom
 * fields and team in one call. The methods keep no state between calls and can be called in any
 * order.
 */
using System.Collections.Generic;
using DorteRen.ManagedDeviceApiService;
using DorteRen.MemberApiService;
using DorteRen.OpportunityApiService;
using LocalSdk = DorteRen;

namespace DorteRen
{
    internal partial class MappingHelper
    {
        /// <summary>
        /// Builds a local spam statistics record from the managed-device service record by copying
        /// each counter across. There is no reverse method here, so this type only flows from the
        /// service into the SDK.
        /// </summary>
        internal LocalSdk.SpamStatsDomainData GetLocalSpamStatsDomainData(ManagedDeviceApiService.SpamStatsDomainData spamStatsDomainData)
        {
            // A null source gives a null result instead of an empty record, so callers must check
            // the return value before reading counters.
            if (spamStatsDomainData == null)
            {
                return null;
            }

            // Each last-30-days and year-to-date pair is copied as it stands, with nothing
            // computed or checked. A source with SpamRemovedLast30Days 40 and SpamRemovedYTD 10
            // arrives with those same two values, even though they disagree.
            var localSpamStatsDomainData = new LocalSdk.SpamStatsDomainData
            {
                DomainName = spamStatsDomainData.DomainName,
                SpamRemovedLast30Days = spamStatsDomainData.SpamRemovedLast30Days,
                SpamRemovedYTD = spamStatsDomainData.SpamRemovedYTD,
                EmailVirusesRemovedLast30Days = spamStatsDomainData.EmailVirusesRemovedLast30Days,
                EmailVirusesRemovedYTD = spamStatsDomainData.EmailVirusesRemovedYTD,
                AccountMessagesLast30Days = spamStatsDomainData.AccountMessagesLast30Days,
                AccountMessagesYTD = spamStatsDomainData.AccountMessagesYTD,
                TotalMessagesLast30Days = spamStatsDomainData.TotalMessagesLast30Days,
                TotalMessagesYTD = spamStatsDomainData.TotalMessagesYTD,
            };

            return localSpamStatsDomainData;
        }

        /// <summary>
        /// Builds a managed-device service summary report from a local one, field for field. The
        /// result is always a new object. Every direct assignment compiles only because both sides
        /// declare matching property types, so changing a type on either side breaks the build
        /// here.
        /// </summary>
        internal ManagedDeviceApiService.ManagementSummaryReport GetApiManagementSummaryReport(LocalSdk.ManagementSummaryReport managementSummaryReport, ManagedDeviceApiService.ManagementSummaryReport api2ManagementSummaryReport)
        {
            // Null in gives null out, which lets callers pass an optional report straight through.
            if (managementSummaryReport == null)
            {
                return null;
            }

            // No total is recomputed from its parts. TotalManagedMachines is copied from the
            // source and is not the sum of TotalWorkstations and TotalServers. With 5
            // workstations, 2 servers and a stored total of 9, the result still says 9.
            var apiManagementSummaryReport = new ManagedDeviceApiService.ManagementSummaryReport
            {
                GroupIdentifier = managementSummaryReport.GroupIdentifier,
                DeviceType = managementSummaryReport.DeviceType,
                SNMPMachines = managementSummaryReport.SNMPMachines,
                TotalWorkstations = managementSummaryReport.TotalWorkstations,
                TotalServers = managementSummaryReport.TotalServers,
                TotalWindowsServers = managementSummaryReport.TotalWindowsServers,
                TotalWindowsWorkstations = managementSummaryReport.TotalWindowsWorkstations,
                TotalManagedMachines = managementSummaryReport.TotalManagedMachines,
                ServersOffline = managementSummaryReport.ServersOffline,
                ServersDiskSpaceLow = managementSummaryReport.ServersDiskSpaceLow,
                FailedBackupJobs = managementSummaryReport.FailedBackupJobs,
                TotalNotifications = managementSummaryReport.TotalNotifications,
                SuccessfulBackupJobs = managementSummaryReport.SuccessfulBackupJobs,
                ServerAvailability = managementSummaryReport.ServerAvailability,
                VirusesRemoved = managementSummaryReport.VirusesRemoved,
                SpywareItemsRemoved = managementSummaryReport.SpywareItemsRemoved,
                WindowsPatchesInstalled = managementSummaryReport.WindowsPatchesInstalled,
                DiskCleanups = managementSummaryReport.DiskCleanups,
                DiskDefragmentations = managementSummaryReport.DiskDefragmentations,
                FullyPatchedMachines = managementSummaryReport.FullyPatchedMachines,
                MissingOneTwoPatchesMachines = managementSummaryReport.MissingOneTwoPatchesMachines,
                MissingThreeFivePatchesMachines = managementSummaryReport.MissingThreeFivePatchesMachines,
                MissingMoreFivePatchesMachines = managementSummaryReport.MissingMoreFivePatchesMachines,
                MissingUnscannedPatchesMachines = managementSummaryReport.MissingUnscannedPatchesMachines,
                AlertsGenerated = managementSummaryReport.AlertsGenerated,
                InternetConnectivity = managementSummaryReport.InternetConnectivity,
                DiskSpaceCleanedMb = managementSummaryReport.DiskSpaceCleanedMb,
                MissingSecurityPatches = managementSummaryReport.MissingSecurityPatches,
                CPUUtilization = managementSummaryReport.CPUUtilization,
                MemoryUtilization = managementSummaryReport.MemoryUtilization
            };
            
            return apiManagementSummaryReport;
        }

        /// <summary>
        /// The reverse of GetApiManagementSummaryReport, with the same property list. A property
        /// added to the report types has to be added to both methods, or it will survive only one
        /// direction of a round trip.
        /// </summary>
        internal LocalSdk.ManagementSummaryReport GetLocalManagementSummaryReport(ManagedDeviceApiService.ManagementSummaryReport managementSummaryReport)
        {
            // Null maps to null, the same rule the API direction follows.
            if (managementSummaryReport == null)
            {
                return null;
            }

            // Utilization and availability values are copied without conversion or rounding, so
            // the local report keeps whatever scale the service used.
            var localManagementSummaryReport = new LocalSdk.ManagementSummaryReport
            {
                GroupIdentifier = managementSummaryReport.GroupIdentifier,
                DeviceType = managementSummaryReport.DeviceType,
                SNMPMachines = managementSummaryReport.SNMPMachines,
                TotalWorkstations = managementSummaryReport.TotalWorkstations,
                TotalServers = managementSummaryReport.TotalServers,
                TotalWindowsServers = managementSummaryReport.TotalWindowsServers,
                TotalWindowsWorkstations = managementSummaryReport.TotalWindowsWorkstations,
                TotalManagedMachines = managementSummaryReport.TotalManagedMachines,
                ServersOffline = managementSummaryReport.ServersOffline,
                ServersDiskSpaceLow = managementSummaryReport.ServersDiskSpaceLow,
                FailedBackupJobs = managementSummaryReport.FailedBackupJobs,
                TotalNotifications = managementSummaryReport.TotalNotifications,
                SuccessfulBackupJobs = managementSummaryReport.SuccessfulBackupJobs,
                ServerAvailability = managementSummaryReport.ServerAvailability,
                VirusesRemoved = managementSummaryReport.VirusesRemoved,
                SpywareItemsRemoved = managementSummaryReport.SpywareItemsRemoved,
                WindowsPatchesInstalled = managementSummaryReport.WindowsPatchesInstalled,
                DiskCleanups = managementSummaryReport.DiskCleanups,
                DiskDefragmentations = managementSummaryReport.DiskDefragmentations,
                FullyPatchedMachines = managementSummaryReport.FullyPatchedMachines,
                MissingOneTwoPatchesMachines = managementSummaryReport.MissingOneTwoPatchesMachines,
                MissingThreeFivePatchesMachines = managementSummaryReport.MissingThreeFivePatchesMachines,
                MissingMoreFivePatchesMachines = managementSummaryReport.MissingMoreFivePatchesMachines,
                MissingUnscannedPatchesMachines = managementSummaryReport.MissingUnscannedPatchesMachines,
                AlertsGenerated = managementSummaryReport.AlertsGenerated,
                InternetConnectivity = managementSummaryReport.InternetConnectivity,
                DiskSpaceCleanedMb = managementSummaryReport.DiskSpaceCleanedMb,
                MissingSecurityPatches = managementSummaryReport.MissingSecurityPatches,
                CPUUtilization = managementSummaryReport.CPUUtilization,
                MemoryUtilization = managementSummaryReport.MemoryUtilization,
            };

            return localManagementSummaryReport;
        }

        /// <summary>
        /// Builds a member service search result from a local one by copying its eight properties
        /// into a new object.
        /// </summary>
        internal MemberApiService.MemberFindResult GetApiMemberFindResult(LocalSdk.MemberFindResult memberFindResult, MemberApiService.MemberFindResult api2MemberFindResult)
        {
            if (memberFindResult == null)
            {
                return null;
            }

            // The identifiers, names, update stamp and calendar reference are copied as they are.
            // Nothing is trimmed, validated or looked up.
            var apiMemberFindResult = new MemberApiService.MemberFindResult
            {
                Id = memberFindResult.Id,
                MemberIdentifier = memberFindResult.MemberIdentifier,
                EmailAddress = memberFindResult.EmailAddress,
                FirstName = memberFindResult.FirstName,
                LastName = memberFindResult.LastName,
                UpdatedBy = memberFindResult.UpdatedBy,
                LastUpdated = memberFindResult.LastUpdated,
                CalendarId = memberFindResult.CalendarId
            };

            return apiMemberFindResult;
        }

        /// <summary>
        /// Converts a member service search result into the local type. It mirrors
        /// GetApiMemberFindResult, so a round trip keeps all eight properties.
        /// </summary>
        internal LocalSdk.MemberFindResult GetLocalMemberFindResult(MemberApiService.MemberFindResult memberFindResult)
        {
            if (memberFindResult == null)
            {
                return null;
            }

            var localMemberFindResult = new LocalSdk.MemberFindResult
            {
                Id = memberFindResult.Id,
                MemberIdentifier = memberFindResult.MemberIdentifier,
                EmailAddress = memberFindResult.EmailAddress,
                FirstName = memberFindResult.FirstName,
                LastName = memberFindResult.LastName,
                UpdatedBy = memberFindResult.UpdatedBy,
                LastUpdated = memberFindResult.LastUpdated,
                CalendarId = memberFindResult.CalendarId
            };

            return localMemberFindResult;
        }

        /// <summary>
        /// Builds a service Opportunity from a local one. Scalar properties are copied directly.
        /// The two addresses and the team are converted through their own helpers, and each of the
        /// four child lists is rebuilt element by element. The new lists belong to the returned
        /// object, so adding to or removing from them leaves the source lists alone.
        /// </summary>
        internal OpportunityApiService.Opportunity GetApiOpportunity(LocalSdk.Opportunity opportunity, OpportunityApiService.Opportunity api2Opportunity)
        {
            // Without this guard the property reads below would throw on a null opportunity.
            // Returning null lets the caller skip the call entirely.
            if (opportunity == null)
            {
                return null;
            }

            // Plain assignments are used here instead of an object initializer because the nested
            // conversions below need conditional blocks between the property copies.
            var apiOpportunity = new OpportunityApiService.Opportunity();
            apiOpportunity.Id = opportunity.Id;
            apiOpportunity.OpportunityName = opportunity.OpportunityName;
            apiOpportunity.CompanyId = opportunity.CompanyId;
            apiOpportunity.CompanyIdentifier = opportunity.CompanyIdentifier;
            apiOpportunity.ContactId = opportunity.ContactId;
            apiOpportunity.Stage = opportunity.Stage;
            apiOpportunity.PipelineChangeDate = opportunity.PipelineChangeDate;
            apiOpportunity.Rating = opportunity.Rating;
            apiOpportunity.CloseProbability = opportunity.CloseProbability;
            apiOpportunity.Source = opportunity.Source;
            apiOpportunity.DateBecameLead = opportunity.DateBecameLead;
            apiOpportunity.DateBecameLeadUtc = opportunity.DateBecameLeadUtc;
            apiOpportunity.ExpectedCloseDate = opportunity.ExpectedCloseDate;
            apiOpportunity.BusinessUnit = opportunity.BusinessUnit;
            apiOpportunity.DateClosed = opportunity.DateClosed;
            apiOpportunity.ClosedBy = opportunity.ClosedBy;
            apiOpportunity.EnteredBy = opportunity.EnteredBy;
            apiOpportunity.Description = opportunity.Description;
            // The guard leaves CompanyAddress at whatever value the new object was built with when
            // the source has none. GetApiCompanyAddress also returns null for null, so the guard
            // only decides whether an assignment happens at all.
            if (opportunity.CompanyAddress != null)
            {
                apiOpportunity.CompanyAddress = this.GetApiCompanyAddress(opportunity.CompanyAddress, new OpportunityApiService.CompanyAddress());
            }

            // The remit address has the same CompanyAddress shape and goes through the same
            // helper, so a change to address mapping affects both addresses.
            if (opportunity.RemitAddress != null)
            {
                apiOpportunity.RemitAddress = this.GetApiCompanyAddress(opportunity.RemitAddress, new OpportunityApiService.CompanyAddress());
            }

            // Status, type, sales rep and approval fields are copied unchanged. Ids and display
            // names such as PrimarySalesRep and PrimarySalesRepFullName are copied separately and
            // never checked against each other.
            apiOpportunity.Status = opportunity.Status;
            apiOpportunity.OpportunityType = opportunity.OpportunityType;
            apiOpportunity.ProjectName = opportunity.ProjectName;
            apiOpportunity.Location = opportunity.Location;
            apiOpportunity.MarketingCampaign = opportunity.MarketingCampaign;
            apiOpportunity.AgreementType = opportunity.AgreementType;
            apiOpportunity.TicketId = opportunity.TicketId;
            apiOpportunity.Urgency = opportunity.Urgency;
            apiOpportunity.PrimarySalesRep = opportunity.PrimarySalesRep;
            apiOpportunity.SecondarySalesRep = opportunity.SecondarySalesRep;
            apiOpportunity.PrimarySalesRepFullName = opportunity.PrimarySalesRepFullName;
            apiOpportunity.SecondarySalesRepFullName = opportunity.SecondarySalesRepFullName;
            apiOpportunity.LastUpdated = opportunity.LastUpdated;
            apiOpportunity.CustomerPO = opportunity.CustomerPO;
            apiOpportunity.TotalSalesTax = opportunity.TotalSalesTax;
            apiOpportunity.ApprovedById = opportunity.ApprovedById;
            apiOpportunity.ApprovedDate = opportunity.ApprovedDate;
            apiOpportunity.RejectedById = opportunity.RejectedById;
            apiOpportunity.RejectedDate = opportunity.RejectedDate;
            // A list is built only when the source has at least one note. A null list and an empty
            // list both leave Notes unassigned, so after a round trip they can no longer be told
            // apart.
            if (opportunity.Notes != null && opportunity.Notes.Count > 0)
            {
                apiOpportunity.Notes = new List<OpportunityApiService.Note>();
                foreach (var note in opportunity.Notes)
                {
                    // Each note is converted one to one and in source order. A null entry in the
                    // source list becomes a null entry here, because GetApiNote returns null for
                    // it: three source notes with the middle one null give a three-element list
                    // with a null in the middle.
                    apiOpportunity.Notes.Add(this.GetApiNote(note, new OpportunityApiService.Note()));
                }
            }

            // Each item is converted by GetApiOpportunityItem, which also rebuilds that item's
            // bundle components. The whole item tree is therefore copied in this one loop.
            if (opportunity.OpportunityItems != null && opportunity.OpportunityItems.Count > 0)
            {
                apiOpportunity.OpportunityItems = new List<OpportunityApiService.OpportunityItem>();

                foreach (var opportunityItem in opportunity.OpportunityItems)
                {
                    apiOpportunity.OpportunityItems.Add(this.GetApiOpportunityItem(opportunityItem, new OpportunityApiService.OpportunityItem()));
                }
            }

            // Same rule as for notes: forecast details are converted only when at least one
            // exists, and order and count are kept.
            if (opportunity.ForecastDetails != null && opportunity.ForecastDetails.Count > 0)
            {
                apiOpportunity.ForecastDetails = new List<OpportunityApiService.ForecastDetail>();
                foreach (var forecastDetail in opportunity.ForecastDetails)
                {
                    apiOpportunity.ForecastDetails.Add(this.GetApiForecastDetail(forecastDetail, new OpportunityApiService.ForecastDetail()));
                }
            }

            // Custom fields follow the same non-empty rule. A source with zero custom fields
            // leaves the property at its default instead of sending an empty list.
            if (opportunity.OpportunityCustomFields != null && opportunity.OpportunityCustomFields.Count > 0)
            {
                apiOpportunity.OpportunityCustomFields = new List<OpportunityApiService.OpportunityCustomField>();
                
                foreach (var opportunityCustomField in opportunity.OpportunityCustomFields)
                {
                    apiOpportunity.OpportunityCustomFields.Add(this.GetApiOpportunityCustomField(opportunityCustomField, new OpportunityApiService.OpportunityCustomField()));
                }
            }

            // The team is a single object, not a list, so only null is tested before conversion.
            if (opportunity.OpportunityTeam != null)
            {
                apiOpportunity.OpportunityTeam = this.GetApiOpportunityTeam(opportunity.OpportunityTeam, new OpportunityApiService.OpportunityTeam());
            }

            // The returned object shares no lists with the source. It does share any
            // reference-typed scalar values, which are assigned directly.
            return apiOpportunity;
        }

        /// <summary>
        /// Converts a service Opportunity into the local type and mirrors GetApiOpportunity step
        /// for step. Each child list is rebuilt only when it has elements, and nested objects go
        /// through the GetLocal helpers. A property added to one method needs the same line in the
        /// other to survive a round trip.
        /// </summary>
        internal LocalSdk.Opportunity GetLocalOpportunity(OpportunityApiService.Opportunity opportunity)
        {
            // A null service opportunity maps to null rather than to an empty local object.
            if (opportunity == null)
            {
                return null;
            }

            // The scalar copies below follow the same order as the API direction, which makes the
            // two methods easy to compare line by line.
            var localOpportunity = new LocalSdk.Opportunity();
            localOpportunity.Id = opportunity.Id;
            localOpportunity.OpportunityName = opportunity.OpportunityName;
            localOpportunity.CompanyId = opportunity.CompanyId;
            localOpportunity.CompanyIdentifier = opportunity.CompanyIdentifier;
            localOpportunity.ContactId = opportunity.ContactId;
            localOpportunity.Stage = opportunity.Stage;
            localOpportunity.PipelineChangeDate = opportunity.PipelineChangeDate;
            localOpportunity.Rating = opportunity.Rating;
            localOpportunity.CloseProbability = opportunity.CloseProbability;
            localOpportunity.Source = opportunity.Source;
            localOpportunity.DateBecameLead = opportunity.DateBecameLead;
            localOpportunity.DateBecameLeadUtc = opportunity.DateBecameLeadUtc;
            localOpportunity.ExpectedCloseDate = opportunity.ExpectedCloseDate;
            localOpportunity.BusinessUnit = opportunity.BusinessUnit;
            localOpportunity.DateClosed = opportunity.DateClosed;
            localOpportunity.ClosedBy = opportunity.ClosedBy;
            localOpportunity.EnteredBy = opportunity.EnteredBy;
            localOpportunity.Description = opportunity.Description;
            // Both addresses use GetLocalCompanyAddress and are only assigned when present,
            // matching how the API direction handles them.
            if (opportunity.CompanyAddress != null)
            {
                localOpportunity.CompanyAddress = this.GetLocalCompanyAddress(opportunity.CompanyAddress);
            }

            if (opportunity.RemitAddress != null)
            {
                localOpportunity.RemitAddress = this.GetLocalCompanyAddress(opportunity.RemitAddress);
            }

            // As in the API direction, the ids and the full-name properties of the sales reps are
            // carried over independently.
            localOpportunity.Status = opportunity.Status;
            localOpportunity.OpportunityType = opportunity.OpportunityType;
            localOpportunity.ProjectName = opportunity.ProjectName;
            localOpportunity.Location = opportunity.Location;
            localOpportunity.MarketingCampaign = opportunity.MarketingCampaign;
            localOpportunity.AgreementType = opportunity.AgreementType;
            localOpportunity.TicketId = opportunity.TicketId;
            localOpportunity.Urgency = opportunity.Urgency;
            localOpportunity.PrimarySalesRep = opportunity.PrimarySalesRep;
            localOpportunity.SecondarySalesRep = opportunity.SecondarySalesRep;
            localOpportunity.PrimarySalesRepFullName = opportunity.PrimarySalesRepFullName;
            localOpportunity.SecondarySalesRepFullName = opportunity.SecondarySalesRepFullName;
            localOpportunity.LastUpdated = opportunity.LastUpdated;
            localOpportunity.CustomerPO = opportunity.CustomerPO;
            localOpportunity.TotalSalesTax = opportunity.TotalSalesTax;
            localOpportunity.ApprovedById = opportunity.ApprovedById;
            localOpportunity.ApprovedDate = opportunity.ApprovedDate;
            localOpportunity.RejectedById = opportunity.RejectedById;
            localOpportunity.RejectedDate = opportunity.RejectedDate;
            // A service opportunity with no notes, whether the list is null or empty, produces a
            // local opportunity whose Notes is never assigned.
            if (opportunity.Notes != null && opportunity.Notes.Count > 0)
            {
                localOpportunity.Notes = new List<LocalSdk.Note>();
                foreach (var note in opportunity.Notes)
                {
                    // Null elements survive as null entries because GetLocalNote returns null for
                    // them. The list length always equals the source count.
                    localOpportunity.Notes.Add(this.GetLocalNote(note));
                }
            }

            // Items and their bundle components are converted together by GetLocalOpportunityItem.
            if (opportunity.OpportunityItems != null && opportunity.OpportunityItems.Count > 0)
            {
                localOpportunity.OpportunityItems = new List<LocalSdk.OpportunityItem>();

                foreach (var opportunityItem in opportunity.OpportunityItems)
                {
                    localOpportunity.OpportunityItems.Add(this.GetLocalOpportunityItem(opportunityItem));
                }
            }

            // Forecast details are rebuilt in source order, one local detail per service detail.
            if (opportunity.ForecastDetails != null && opportunity.ForecastDetails.Count > 0)
            {
                localOpportunity.ForecastDetails = new List<LocalSdk.ForecastDetail>();
                foreach (var forecastDetail in opportunity.ForecastDetails)
                {
                    localOpportunity.ForecastDetails.Add(this.GetLocalForecastDetail(forecastDetail));
                }
            }

            // Custom fields are rebuilt only when at least one is present, the same rule as the
            // other lists.
            if (opportunity.OpportunityCustomFields != null && opportunity.OpportunityCustomFields.Count > 0)
            {
                localOpportunity.OpportunityCustomFields = new List<LocalSdk.OpportunityCustomField>();

                foreach (var opportunityCustomField in opportunity.OpportunityCustomFields)
                {
                    localOpportunity.OpportunityCustomFields.Add(this.GetLocalOpportunityCustomField(opportunityCustomField));
                }
            }

            // The team is converted only when present. Otherwise the local property keeps its
            // constructed value.
            if (opportunity.OpportunityTeam != null)
            {
                localOpportunity.OpportunityTeam = this.GetLocalOpportunityTeam(opportunity.OpportunityTeam);
            }

            return localOpportunity;
        }

        /// <summary>
        /// Builds a service CompanyAddress from a local one. Opportunity uses it for both the
        /// company and the remit address. Street lines are copied into the service's own string
        /// collection type, and the other properties are assigned directly.
        /// </summary>
        internal OpportunityApiService.CompanyAddress GetApiCompanyAddress(LocalSdk.CompanyAddress companyAddress, OpportunityApiService.CompanyAddress api2CompanyAddress)
        {
            // Null in gives null out. GetApiOpportunity also checks before calling, so this guard
            // matters for other callers.
            if (companyAddress == null)
            {
                return null;
            }

            var apiCompanyAddress = new OpportunityApiService.CompanyAddress();
            apiCompanyAddress.Id = companyAddress.Id;
            apiCompanyAddress.DefaultFlag = companyAddress.DefaultFlag;
            apiCompanyAddress.CompanyId = companyAddress.CompanyId;
            apiCompanyAddress.SiteName = companyAddress.SiteName;
            apiCompanyAddress.InactiveFlag = companyAddress.InactiveFlag;
            // Street lines are copied in order into a new ArrayOfString. Local lines "Suite 4" and
            // "1 Main St" arrive as two entries in that same order. No lines, or a null list,
            // leaves StreetLines unassigned.
            if (companyAddress.StreetLines != null && companyAddress.StreetLines.Count > 0)
            {
                apiCompanyAddress.StreetLines = new OpportunityApiService.ArrayOfString();
                foreach (var streetLine in companyAddress.StreetLines)
                {
                    // Strings are added as they are, including null or empty lines. Nothing is
                    // trimmed or joined.
                    apiCompanyAddress.StreetLines.Add(streetLine);
                }
            }

            // City, state, zip and country are copied without normalization.
            apiCompanyAddress.City = companyAddress.City;
            apiCompanyAddress.State = companyAddress.State;
            apiCompanyAddress.Zip = companyAddress.Zip;
            apiCompanyAddress.Country = companyAddress.Country;

            return apiCompanyAddress;
        }

        /// <summary>
        /// Converts a service CompanyAddress into the local type. Street lines go into a new List
        /// of strings, so the local address never shares a collection with the service object.
        /// </summary>
        internal LocalSdk.CompanyAddress GetLocalCompanyAddress(OpportunityApiService.CompanyAddress companyAddress)
        {
            if (companyAddress == null)
            {
                return null;
            }

            var localCompanyAddress = new LocalSdk.CompanyAddress();
            localCompanyAddress.Id = companyAddress.Id;
            localCompanyAddress.DefaultFlag = companyAddress.DefaultFlag;
            localCompanyAddress.CompanyId = companyAddress.CompanyId;
            localCompanyAddress.SiteName = companyAddress.SiteName;
            localCompanyAddress.InactiveFlag = companyAddress.InactiveFlag;
            // Same non-empty rule as the API direction. An address whose service StreetLines has
            // zero entries comes back with StreetLines unassigned.
            if (companyAddress.StreetLines != null && companyAddress.StreetLines.Count > 0)
            {
                localCompanyAddress.StreetLines = new List<string>();
                foreach (var streetLine in companyAddress.StreetLines)
                {
                    localCompanyAddress.StreetLines.Add(streetLine);
                }
            }

            localCompanyAddress.City = companyAddress.City;
            localCompanyAddress.State = companyAddress.State;
            localCompanyAddress.Zip = companyAddress.Zip;
            localCompanyAddress.Country = companyAddress.Country;

            return localCompanyAddress;
        }

        /// <summary>
        /// Builds a service Address from a local one. It carries only street lines, city, state,
        /// zip and country, without the id, company and flag properties that CompanyAddress has.
        /// </summary>
        internal OpportunityApiService.Address GetApiAddress(LocalSdk.Address address, OpportunityApiService.Address api2Address)
        {
            if (address == null)
            {
                return null;
            }
        
            var apiAddress = new OpportunityApiService.Address();
            // Street lines are copied in order into a new ArrayOfString only when at least one
            // exists, the same rule as GetApiCompanyAddress.
            if (address.StreetLines != null && address.StreetLines.Count > 0)
            {
                apiAddress.StreetLines = new OpportunityApiService.ArrayOfString();
                foreach (var streetLine in address.StreetLines)
                {
                    apiAddress.StreetLines.Add(streetLine);
                }
            }

            apiAddress.City = address.City;
            apiAddress.State = address.State;
            apiAddress.Zip = address.Zip;
            apiAddress.Country = address.Country;

            return apiAddress;
        }

        /// <summary>
        /// Converts a service Address into a local one. Street lines go into a new List only when
        /// the source has any, and the other four properties are copied directly.
        /// </summary>
        internal LocalSdk.Address GetLocalAddress(OpportunityApiService.Address address)
        {
            if (address == null)
            {
                return null;
            }
        
            var localAddress = new LocalSdk.Address();
            if (address.StreetLines != null && address.StreetLines.Count > 0)
            {
                localAddress.StreetLines = new List<string>();
                foreach (var streetLine in address.StreetLines)
                {
                    localAddress.StreetLines.Add(streetLine);
                }
            }

            localAddress.City = address.City;
            localAddress.State = address.State;
            localAddress.Zip = address.Zip;
            localAddress.Country = address.Country;

            return localAddress;
        }

        /// <summary>
        /// Builds a service Note from a local one by copying its seven properties.
        /// GetApiOpportunity calls it once per note, including null notes, which come back as null.
        /// </summary>
        internal OpportunityApiService.Note GetApiNote(LocalSdk.Note note, OpportunityApiService.Note api2Note)
        {
            if (note == null)
            {
                return null;
            }

            var apiNote = new OpportunityApiService.Note();
            apiNote.Id = note.Id;
            apiNote.NoteType = note.NoteType;
            apiNote.NoteText = note.NoteText;
            apiNote.IsFlagged = note.IsFlagged;
            apiNote.EnteredBy = note.EnteredBy;
            apiNote.UpdatedBy = note.UpdatedBy;
            apiNote.LastUpdated = note.LastUpdated;

            return apiNote;
        }

        /// <summary>
        /// Converts a service Note into a local one and mirrors GetApiNote. The flag, author and
        /// update stamp are copied without change.
        /// </summary>
        internal LocalSdk.Note GetLocalNote(OpportunityApiService.Note note)
        {
            if (note == null)
            {
                return null;
            }

            var localNote = new LocalSdk.Note();
            localNote.Id = note.Id;
            localNote.NoteType = note.NoteType;
            localNote.NoteText = note.NoteText;
            localNote.IsFlagged = note.IsFlagged;
            localNote.EnteredBy = note.EnteredBy;
            localNote.UpdatedBy = note.UpdatedBy;
            localNote.LastUpdated = note.LastUpdated;

            return localNote;
        }

        /// <summary>
        /// Builds a service OpportunityItem from a local one. Its scalar properties are copied
        /// directly, and its bundle components are converted one by one through GetApiComponent.
        /// </summary>
        internal OpportunityApiService.OpportunityItem GetApiOpportunityItem(LocalSdk.OpportunityItem opportunityItem, OpportunityApiService.OpportunityItem api2OpportunityItem)
        {
            if (opportunityItem == null)
            {
                return null;
            }

            // Price, Cost, Quantity and QuantityCancelled are copied as they are. Nothing such as
            // a line total or remaining quantity is derived, so an item with Quantity 5 and
            // QuantityCancelled 2 still arrives with 5 and 2.
            var apiOpportunityItem = new OpportunityApiService.OpportunityItem();
            apiOpportunityItem.Id = opportunityItem.Id;
            apiOpportunityItem.Dropship = opportunityItem.Dropship;
            apiOpportunityItem.SpecialOrder = opportunityItem.SpecialOrder;
            apiOpportunityItem.ForecastDetailId = opportunityItem.ForecastDetailId;
            apiOpportunityItem.TicketId = opportunityItem.TicketId;
            apiOpportunityItem.ProjectId = opportunityItem.ProjectId;
            apiOpportunityItem.InvoiceId = opportunityItem.InvoiceId;
            apiOpportunityItem.SalesOrderId = opportunityItem.SalesOrderId;
            apiOpportunityItem.Invoice = opportunityItem.Invoice;
            apiOpportunityItem.Taxable = opportunityItem.Taxable;
            apiOpportunityItem.Billable = opportunityItem.Billable;
            apiOpportunityItem.Price = opportunityItem.Price;
            apiOpportunityItem.Cost = opportunityItem.Cost;
            apiOpportunityItem.Quantity = opportunityItem.Quantity;
            apiOpportunityItem.QuantityCancelled = opportunityItem.QuantityCancelled;
            apiOpportunityItem.ItemId = opportunityItem.ItemId;
            apiOpportunityItem.Description = opportunityItem.Description;
            apiOpportunityItem.ShortDescription = opportunityItem.ShortDescription;
            apiOpportunityItem.OpportunityId = opportunityItem.OpportunityId;
            apiOpportunityItem.Warehouse = opportunityItem.Warehouse;
            apiOpportunityItem.Bin = opportunityItem.Bin;
            apiOpportunityItem.QuoteNumber = opportunityItem.QuoteNumber;
            apiOpportunityItem.QuoteName = opportunityItem.QuoteName;
            apiOpportunityItem.LocationId = opportunityItem.LocationId;
            apiOpportunityItem.BusinessUnitId = opportunityItem.BusinessUnitId;
            apiOpportunityItem.IsPhaseProduct = opportunityItem.IsPhaseProduct;
            apiOpportunityItem.SequenceNumber = opportunityItem.SequenceNumber;
            // Components are converted only when at least one is present. Each gets its own new
            // service Component, so the result shares no component objects with the source.
            if (opportunityItem.BundleComponents != null && opportunityItem.BundleComponents.Count > 0)
            {
                apiOpportunityItem.BundleComponents = new List<OpportunityApiService.Component>();
                foreach (var component in opportunityItem.BundleComponents)
                {
                    // GetApiComponent returns null for a null component, so a null entry in the
                    // source list stays a null entry here.
                    apiOpportunityItem.BundleComponents.Add(this.GetApiComponent(component, new OpportunityApiService.Component()));
                }
            }

            return apiOpportunityItem;
        }

        /// <summary>
        /// Converts a service OpportunityItem into the local type, mirroring GetApiOpportunityItem
        /// property for property, including the bundle components.
        /// </summary>
        internal LocalSdk.OpportunityItem GetLocalOpportunityItem(OpportunityApiService.OpportunityItem opportunityItem)
        {
            if (opportunityItem == null)
            {
                return null;
            }

            var localOpportunityItem = new LocalSdk.OpportunityItem();
            localOpportunityItem.Id = opportunityItem.Id;
            localOpportunityItem.Dropship = opportunityItem.Dropship;
            localOpportunityItem.SpecialOrder = opportunityItem.SpecialOrder;
            localOpportunityItem.ForecastDetailId = opportunityItem.ForecastDetailId;
            localOpportunityItem.TicketId = opportunityItem.TicketId;
            localOpportunityItem.ProjectId = opportunityItem.ProjectId;
            localOpportunityItem.InvoiceId = opportunityItem.InvoiceId;
            localOpportunityItem.SalesOrderId = opportunityItem.SalesOrderId;
            localOpportunityItem.Invoice = opportunityItem.Invoice;
            localOpportunityItem.Taxable = opportunityItem.Taxable;
            localOpportunityItem.Billable = opportunityItem.Billable;
            localOpportunityItem.Price = opportunityItem.Price;
            localOpportunityItem.Cost = opportunityItem.Cost;
            localOpportunityItem.Quantity = opportunityItem.Quantity;
            localOpportunityItem.QuantityCancelled = opportunityItem.QuantityCancelled;
            localOpportunityItem.ItemId = opportunityItem.ItemId;
            localOpportunityItem.Description = opportunityItem.Description;
            localOpportunityItem.ShortDescription = opportunityItem.ShortDescription;
            localOpportunityItem.OpportunityId = opportunityItem.OpportunityId;
            localOpportunityItem.Warehouse = opportunityItem.Warehouse;
            localOpportunityItem.Bin = opportunityItem.Bin;
            localOpportunityItem.QuoteNumber = opportunityItem.QuoteNumber;
            localOpportunityItem.QuoteName = opportunityItem.QuoteName;
            localOpportunityItem.LocationId = opportunityItem.LocationId;
            localOpportunityItem.BusinessUnitId = opportunityItem.BusinessUnitId;
            localOpportunityItem.IsPhaseProduct = opportunityItem.IsPhaseProduct;
            localOpportunityItem.SequenceNumber = opportunityItem.SequenceNumber;
            // Bundle components are rebuilt only for a non-empty list, in source order and
            // one-for-one, through GetLocalComponent.
            if (opportunityItem.BundleComponents != null && opportunityItem.BundleComponents.Count > 0)
            {
                localOpportunityItem.BundleComponents = new List<LocalSdk.Component>();
                foreach (var component in opportunityItem.BundleComponents)
                {
                    localOpportunityItem.BundleComponents.Add(this.GetLocalComponent(component));
                }
            }

            return localOpportunityItem;
        }

        /// <summary>
        /// Builds a service ProductItem from a local one. Its property list and component handling
        /// match GetApiOpportunityItem exactly, so a property added to one item type usually needs
        /// adding in all four item methods.
        /// </summary>
        internal OpportunityApiService.ProductItem GetApiProductItem(LocalSdk.ProductItem productItem, OpportunityApiService.ProductItem api2ProductItem)
        {
            if (productItem == null)
            {
                return null;
            }

            var apiProductItem = new OpportunityApiService.ProductItem();
            apiProductItem.Id = productItem.Id;
            apiProductItem.Dropship = productItem.Dropship;
            apiProductItem.SpecialOrder = productItem.SpecialOrder;
            apiProductItem.ForecastDetailId = productItem.ForecastDetailId;
            apiProductItem.TicketId = productItem.TicketId;
            apiProductItem.ProjectId = productItem.ProjectId;
            apiProductItem.InvoiceId = productItem.InvoiceId;
            apiProductItem.SalesOrderId = productItem.SalesOrderId;
            apiProductItem.Invoice = productItem.Invoice;
            apiProductItem.Taxable = productItem.Taxable;
            apiProductItem.Billable = productItem.Billable;
            apiProductItem.Price = productItem.Price;
            apiProductItem.Cost = productItem.Cost;
            apiProductItem.Quantity = productItem.Quantity;
            apiProductItem.QuantityCancelled = productItem.QuantityCancelled;
            apiProductItem.ItemId = productItem.ItemId;
            apiProductItem.Description = productItem.Description;
            apiProductItem.ShortDescription = productItem.ShortDescription;
            apiProductItem.OpportunityId = productItem.OpportunityId;
            apiProductItem.Warehouse = productItem.Warehouse;
            apiProductItem.Bin = productItem.Bin;
            apiProductItem.QuoteNumber = productItem.QuoteNumber;
            apiProductItem.QuoteName = productItem.QuoteName;
            apiProductItem.LocationId = productItem.LocationId;
            apiProductItem.BusinessUnitId = productItem.BusinessUnitId;
            apiProductItem.IsPhaseProduct = productItem.IsPhaseProduct;
            apiProductItem.SequenceNumber = productItem.SequenceNumber;
            // Components use the same GetApiComponent helper as opportunity items, so product
            // items and opportunity items share one component mapping.
            if (productItem.BundleComponents != null && productItem.BundleComponents.Count > 0)
            {
                apiProductItem.BundleComponents = new List<OpportunityApiService.Component>();
                foreach (var component in productItem.BundleComponents)
                {
                    apiProductItem.BundleComponents.Add(this.GetApiComponent(component, new OpportunityApiService.Component()));
                }
            }

            return apiProductItem;
        }

        /// <summary>
        /// Converts a service ProductItem into the local type, mirroring GetApiProductItem.
        /// </summary>
        internal LocalSdk.ProductItem GetLocalProductItem(OpportunityApiService.ProductItem productItem)
        {
            if (productItem == null)
            {
                return null;
            }

            var localProductItem = new LocalSdk.ProductItem();
            localProductItem.Id = productItem.Id;
            localProductItem.Dropship = productItem.Dropship;
            localProductItem.SpecialOrder = productItem.SpecialOrder;
            localProductItem.ForecastDetailId = productItem.ForecastDetailId;
            localProductItem.TicketId = productItem.TicketId;
            localProductItem.ProjectId = productItem.ProjectId;
            localProductItem.InvoiceId = productItem.InvoiceId;
            localProductItem.SalesOrderId = productItem.SalesOrderId;
            localProductItem.Invoice = productItem.Invoice;
            localProductItem.Taxable = productItem.Taxable;
            localProductItem.Billable = productItem.Billable;
            localProductItem.Price = productItem.Price;
            localProductItem.Cost = productItem.Cost;
            localProductItem.Quantity = productItem.Quantity;
            localProductItem.QuantityCancelled = productItem.QuantityCancelled;
            localProductItem.ItemId = productItem.ItemId;
            localProductItem.Description = productItem.Description;
            localProductItem.ShortDescription = productItem.ShortDescription;
            localProductItem.OpportunityId = productItem.OpportunityId;
            localProductItem.Warehouse = productItem.Warehouse;
            localProductItem.Bin = productItem.Bin;
            localProductItem.QuoteNumber = productItem.QuoteNumber;
            localProductItem.QuoteName = productItem.QuoteName;
            localProductItem.LocationId = productItem.LocationId;
            localProductItem.BusinessUnitId = productItem.BusinessUnitId;
            localProductItem.IsPhaseProduct = productItem.IsPhaseProduct;
            localProductItem.SequenceNumber = productItem.SequenceNumber;
            // As in GetLocalOpportunityItem, a null or empty component list leaves
            // BundleComponents unassigned.
            if (productItem.BundleComponents != null && productItem.BundleComponents.Count > 0)
            {
                localProductItem.BundleComponents = new List<LocalSdk.Component>();
                foreach (var component in productItem.BundleComponents)
                {
                    localProductItem.BundleComponents.Add(this.GetLocalComponent(component));
                }
            }

            return localProductItem;
        }

        /// <summary>
        /// Builds a service Component from a local one by copying all its properties. It has no
        /// nested objects, so this is the innermost step of the opportunity conversion.
        /// </summary>
        internal OpportunityApiService.Component GetApiComponent(LocalSdk.Component component, OpportunityApiService.Component api2Component)
        {
            if (component == null)
            {
                return null;
            }

            // The four hide flags are copied independently. A component with HidePrice set and
            // HideQuantity clear keeps exactly that combination.
            var apiComponent = new OpportunityApiService.Component();
            apiComponent.Id = component.Id;
            apiComponent.SequenceNumber = component.SequenceNumber;
            apiComponent.ParentId = component.ParentId;
            apiComponent.Quantity = component.Quantity;
            apiComponent.ProductId = component.ProductId;
            apiComponent.ItemId = component.ItemId;
            apiComponent.HidePrice = component.HidePrice;
            apiComponent.HideItemId = component.HideItemId;
            apiComponent.HideDescription = component.HideDescription;
            apiComponent.HideQuantity = component.HideQuantity;
            apiComponent.Warehouse = component.Warehouse;
            apiComponent.Bin = component.Bin;
            apiComponent.ItemIdentifier = component.ItemIdentifier;
            apiComponent.Description = component.Description;
            apiComponent.Cost = component.Cost;
            apiComponent.Price = component.Price;
            apiComponent.Taxable = component.Taxable;
            apiComponent.Inactive = component.Inactive;
            apiComponent.Serialized = component.Serialized;

            return apiComponent;
        }

        /// <summary>
        /// Converts a service Component into the local type, with the same property list as
        /// GetApiComponent. Both item converters rely on it for their bundle components.
        /// </summary>
        internal LocalSdk.Component GetLocalComponent(OpportunityApiService.Component component)
        {
            if (component == null)
            {
                return null;
            }

            // Cost and Price are copied unchanged. ParentId is copied as a plain value, and
            // nothing checks that it matches the item the component is attached to.
            var localComponent = new LocalSdk.Component();
            localComponent.Id = component.Id;
            localComponent.SequenceNumber = component.SequenceNumber;
            localComponent.ParentId = component.ParentId;
            localComponent.Quantity = component.Quantity;
            localComponent.ProductId = component.ProductId;
            localComponent.ItemId = component.ItemId;
            localComponent.HidePrice = component.HidePrice;
            localComponent.HideItemId = component.HideItemId;
            localComponent.HideDescription = component.HideDescription;
            localComponent.HideQuantity = component.HideQuantity;
            localComponent.Warehouse = component.Warehouse;
            localComponent.Bin = component.Bin;
            localComponent.ItemIdentifier = component.ItemIdentifier;
            localComponent.Description = component.Description;
            localComponent.Cost = component.Cost;
            localComponent.Price = component.Price;
            localComponent.Taxable = component.Taxable;
            localComponent.Inactive = component.Inactive;
            localComponent.Serialized = component.Serialized;

            return localComponent;
        }
    }
}
