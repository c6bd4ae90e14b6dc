/*
 * Converts records between the program's own DorteRen types and the matching types in the
 * ActivityApiService, CompanyApiService and ConfigurationApiService namespaces, in both
 * directions. GetApi methods build a service-side object from a local one, and GetLocal methods
 * build a local object from a service-side one. Parent mappers call the child mappers for nested
 * objects and lists, so a whole Company or Configuration graph is rebuilt in one call. The methods
 * read no shared state and have no required call order: each builds a new object from its argument
 * and returns it. GetEnumValue turns a string into a value of a given enum type.
 */
using DorteRen.ActivityApiService;
using DorteRen.CompanyApiService;
using DorteRen.ConfigurationApiService;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DorteRen
{
    internal partial class MappingHelper
    {
        /// <summary>
        /// Turns a name or number string into a value of enum type T using Enum.Parse, which
        /// matches names case-sensitively. For an enum with members A = 0 and B = 1, "B" and "1"
        /// both return B, and "5" returns the value 5 even though no member has it. "b" throws
        /// ArgumentException, a null string throws ArgumentNullException, and a T that is not an
        /// enum type throws ArgumentException.
        /// </summary>
        internal T GetEnumValue<T>(string enumValue)
        {
            // Enum.Parse returns the boxed enum as object, so the cast unboxes it to T. It
            // succeeds because the boxed value's type is typeof(T).
            return (T)Enum.Parse(typeof(T), enumValue);
        }

        #region Activity mappings
        /// <summary>
        /// Builds a service-side Activity from a local one, copying each scalar field directly and
        /// mapping the TimeRange and Contact sub-objects through their own helpers. A null activity
        /// gives null. Otherwise the result is always a new object, so later changes to it do not
        /// touch the source object's own fields.
        /// </summary>
        internal DorteRen.ActivityApiService.Activity GetApiActivity(DorteRen.Activity activity, DorteRen.ActivityApiService.Activity api2Activity)
        {
            // A null source short-circuits here, so callers mapping optional activities get null
            // back instead of an empty Activity.
            if (activity == null)
                return null;

            // The result is created fresh here. Any field not assigned below keeps whatever value
            // the type's constructor gives it.
            DorteRen.ActivityApiService.Activity apiActivity =  new DorteRen.ActivityApiService.Activity();
            apiActivity.CompanyIdentifier = activity.CompanyIdentifier;
            apiActivity.Id = activity.Id;
            apiActivity.Subject = activity.Subject;
            apiActivity.Status = activity.Status;
            apiActivity.Type = activity.Type;
            apiActivity.DueDate = activity.DueDate;
            // The guard means a null TimeRange leaves the target's TimeRange at its constructor
            // default instead of explicitly assigning null. The helper would return null anyway,
            // so this only matters if that default is not null.
            if (activity.TimeRange != null)
            {
                // The helper builds and returns its own new ActivityDuration, and that returned
                // object is what ends up on the activity.
                apiActivity.TimeRange = GetApiActivityDuration(activity.TimeRange, new DorteRen.ActivityApiService.ActivityDuration());
            }
            apiActivity.ReminderMinutes = activity.ReminderMinutes;
            apiActivity.Campaign = activity.Campaign;
            apiActivity.Notes = activity.Notes;
            apiActivity.AssignTo = activity.AssignTo;
            // As with TimeRange, a null Contact is skipped, so the target keeps its constructor
            // default for Contact.
            if (activity.Contact != null)
            {
                apiActivity.Contact = GetApiContactInformation(activity.Contact, new DorteRen.ActivityApiService.ContactInformation());
            }
            apiActivity.OpportunityId = activity.OpportunityId;
            apiActivity.AgreementId = activity.AgreementId;
            apiActivity.DateClosed = activity.DateClosed;
            apiActivity.TicketId = activity.TicketId;
            return apiActivity;
        }
        /// <summary>
        /// Mirror of GetApiActivity: builds a local Activity from a service-side one, field for
        /// field, with TimeRange and Contact mapped through the local helpers. A null input returns
        /// null. The same field list must be kept in step in both methods, or a round trip will
        /// drop a field.
        /// </summary>
        internal DorteRen.Activity GetLocalActivity(DorteRen.ActivityApiService.Activity activity)
        {
            if (activity == null)
                return null;

            DorteRen.Activity localActivity = new DorteRen.Activity();
            localActivity.CompanyIdentifier = activity.CompanyIdentifier;
            localActivity.Id = activity.Id;
            localActivity.Subject = activity.Subject;
            localActivity.Status = activity.Status;
            localActivity.Type = activity.Type;
            localActivity.DueDate = activity.DueDate;
            // A null TimeRange is not mapped, leaving the local activity's TimeRange at its
            // constructor default.
            if (activity.TimeRange != null)
            {
                localActivity.TimeRange = GetLocalActivityDuration(activity.TimeRange);
            }
            localActivity.ReminderMinutes = activity.ReminderMinutes;
            localActivity.Campaign = activity.Campaign;
            localActivity.Notes = activity.Notes;
            localActivity.AssignTo = activity.AssignTo;
            // Only a present Contact is converted; otherwise the local Contact stays at its
            // default.
            if (activity.Contact != null)
            {
                localActivity.Contact = GetLocalContactInformation(activity.Contact);
            }
            localActivity.OpportunityId = activity.OpportunityId;
            localActivity.AgreementId = activity.AgreementId;
            localActivity.DateClosed = activity.DateClosed;
            localActivity.TicketId = activity.TicketId;
            return localActivity;
        }
        /// <summary>
        /// Copies the start and end of a local duration into a new service-side ActivityDuration. A
        /// null duration returns null. No check is made that EndTime follows StartTime, so a
        /// reversed range passes through as given.
        /// </summary>
        internal DorteRen.ActivityApiService.ActivityDuration GetApiActivityDuration(DorteRen.ActivityDuration activityDuration, DorteRen.ActivityApiService.ActivityDuration api2ActivityDuration)
        {
            if (activityDuration == null)
                return null;

            // Only these two fields are carried over, so this initializer must be extended if
            // either duration type gains a field.
            return new DorteRen.ActivityApiService.ActivityDuration
               {
                   StartTime = activityDuration.StartTime,
                   EndTime = activityDuration.EndTime,
               };
        }
        /// <summary>
        /// Reverse of GetApiActivityDuration. It copies StartTime and EndTime into a new local
        /// ActivityDuration, or returns null for null input.
        /// </summary>
        internal DorteRen.ActivityDuration GetLocalActivityDuration(DorteRen.ActivityApiService.ActivityDuration activityDuration)
        {
            if (activityDuration == null)
                return null;

            return new DorteRen.ActivityDuration
               {
                   StartTime = activityDuration.StartTime,
                   EndTime = activityDuration.EndTime,
               };
        }
        /// <summary>
        /// Maps a local contact reference onto the service-side ContactInformation, carrying the id
        /// and both name parts. A null contact returns null, which GetApiActivity avoids by
        /// checking first.
        /// </summary>
        internal DorteRen.ActivityApiService.ContactInformation GetApiContactInformation(DorteRen.ContactInformation contactInformation, DorteRen.ActivityApiService.ContactInformation api2ContactInformation)
        {
            if (contactInformation == null)
                return null;

            return new DorteRen.ActivityApiService.ContactInformation
                 {
                     ContactId = contactInformation.ContactId,
                     FirstName = contactInformation.FirstName,
                     LastName = contactInformation.LastName
                 };
        }
        /// <summary>
        /// Reverse of GetApiContactInformation. It copies ContactId, FirstName and LastName into a
        /// new local ContactInformation, or returns null for null input.
        /// </summary>
        internal DorteRen.ContactInformation GetLocalContactInformation(DorteRen.ActivityApiService.ContactInformation contactInformation)
        {
            if (contactInformation == null)
                return null;
            return new DorteRen.ContactInformation
                 {
                     ContactId = contactInformation.ContactId,
                     FirstName = contactInformation.FirstName,
                     LastName = contactInformation.LastName
                 };
        }
        /// <summary>
        /// Copies a flat activity search row into the service-side ActivityFindResult. The row has
        /// no nested objects, so each property is assigned directly in the initializer. A null row
        /// returns null. The local-direction twin below lists the same properties in the same order
        /// and should change with it.
        /// </summary>
        internal DorteRen.ActivityApiService.ActivityFindResult GetApiActivityFindResult(DorteRen.ActivityFindResult activityFindResult, DorteRen.ActivityApiService.ActivityFindResult api2ActivityFindResult)
        {
            if (activityFindResult == null)
                return null;

            return new DorteRen.ActivityApiService.ActivityFindResult
            {
                Id = activityFindResult.Id,
                CompanyName = activityFindResult.CompanyName,
                ContactFirstName = activityFindResult.ContactFirstName,
                ContactLastName = activityFindResult.ContactLastName,
                PhoneNumber = activityFindResult.PhoneNumber,
                EmailAddress = activityFindResult.EmailAddress,
                ActivityStatusDescription = activityFindResult.ActivityStatusDescription,
                ActivityTypeDescription = activityFindResult.ActivityTypeDescription,
                Subject = activityFindResult.Subject,
                Notes = activityFindResult.Notes,
                Resources = activityFindResult.Resources,
                AssignToResource = activityFindResult.AssignToResource,
                DueDate = activityFindResult.DueDate,
                StartTime = activityFindResult.StartTime,
                EndTime = activityFindResult.EndTime,
                OpportunityName = activityFindResult.OpportunityName,
                TicketId = activityFindResult.TicketId,
                Agreement = activityFindResult.Agreement,
                Campaign = activityFindResult.Campaign,
                ClosedFlag = activityFindResult.ClosedFlag,
                UpdatedBy = activityFindResult.UpdatedBy,
                LastUpdated = activityFindResult.LastUpdated,
            };
        }
        /// <summary>
        /// Converts one service-side activity search row into the local ActivityFindResult with the
        /// same property set as GetApiActivityFindResult. A null row returns null. To map a whole
        /// result set, call this once per row.
        /// </summary>
        internal DorteRen.ActivityFindResult GetLocalActivityFindResult(DorteRen.ActivityApiService.ActivityFindResult activityFindResult)
        {
            if(activityFindResult == null)
                return null;

            return new DorteRen.ActivityFindResult
            {
                Id = activityFindResult.Id,
                CompanyName = activityFindResult.CompanyName,
                ContactFirstName = activityFindResult.ContactFirstName,
                ContactLastName = activityFindResult.ContactLastName,
                PhoneNumber = activityFindResult.PhoneNumber,
                EmailAddress = activityFindResult.EmailAddress,
                ActivityStatusDescription = activityFindResult.ActivityStatusDescription,
                ActivityTypeDescription = activityFindResult.ActivityTypeDescription,
                Subject = activityFindResult.Subject,
                Notes = activityFindResult.Notes,
                Resources = activityFindResult.Resources,
                AssignToResource = activityFindResult.AssignToResource,
                DueDate = activityFindResult.DueDate,
                StartTime = activityFindResult.StartTime,
                EndTime = activityFindResult.EndTime,
                OpportunityName = activityFindResult.OpportunityName,
                TicketId = activityFindResult.TicketId,
                Agreement = activityFindResult.Agreement,
                Campaign = activityFindResult.Campaign,
                ClosedFlag = activityFindResult.ClosedFlag,
                UpdatedBy = activityFindResult.UpdatedBy,
                LastUpdated = activityFindResult.LastUpdated,
            };
        }
        #endregion

        #region Company mappings
        /// <summary>
        /// Builds a service-side Company, including its default address and the full address list,
        /// each converted by GetApiCompanyAddress. A null company returns null. The remaining
        /// contact, classification and id fields are copied directly.
        /// </summary>
        internal DorteRen.CompanyApiService.Company GetApiCompany(DorteRen.Company company, DorteRen.CompanyApiService.Company api2Company)
        {
            if (company == null)
                return null;

            DorteRen.CompanyApiService.Company apiCompany = new DorteRen.CompanyApiService.Company();
            apiCompany.Id = company.Id;
            apiCompany.CompanyName = company.CompanyName;
            apiCompany.CompanyIdentifier = company.CompanyIdentifier;
            // A missing default address is skipped, so the target's DefaultAddress keeps its
            // constructor default.
            if (company.DefaultAddress != null)
            {
                apiCompany.DefaultAddress = GetApiCompanyAddress(company.DefaultAddress, new DorteRen.CompanyApiService.CompanyAddress());
            }
            // The list is built only when the source has at least one address. A null or empty
            // source list leaves the target's Addresses unassigned, so an empty list is not
            // carried over as an empty list.
            if ((company.Addresses != null) && (company.Addresses.Count > 0))
            {
                apiCompany.Addresses = new List<DorteRen.CompanyApiService.CompanyAddress>();
                foreach (var address in company.Addresses)
                {
                    // Each element is converted in order, so the target has the same count and
                    // ordering. A null element becomes a null entry, because GetApiCompanyAddress
                    // returns null for it. For example, three addresses with the second null give
                    // a three-entry list with null at index 1.
                    apiCompany.Addresses.Add(GetApiCompanyAddress(address, new DorteRen.CompanyApiService.CompanyAddress()));
                }
            }
            apiCompany.PhoneNumber = company.PhoneNumber;
            apiCompany.FaxNumber = company.FaxNumber;
            apiCompany.WebSite = company.WebSite;
            apiCompany.Territory = company.Territory;
            apiCompany.Market = company.Market;
            apiCompany.Type = company.Type;
            apiCompany.Status = company.Status;
            apiCompany.AccountNumber = company.AccountNumber;
            apiCompany.DefaultContactId = company.DefaultContactId;
            apiCompany.DefaultBillingContactId = company.DefaultBillingContactId;
            apiCompany.LastUpdated = company.LastUpdated;
            return apiCompany;
        }
        /// <summary>
        /// Builds a local Company from a service-side one, mirroring GetApiCompany. It maps the
        /// default address and each listed address through GetLocalCompanyAddress and copies the
        /// other fields directly. A null company returns null.
        /// </summary>
        internal DorteRen.Company GetLocalCompany(DorteRen.CompanyApiService.Company company)
        {
            if (company == null)
                return null;

            DorteRen.Company localCompany = new DorteRen.Company();
            localCompany.Id = company.Id;
            localCompany.CompanyName = company.CompanyName;
            localCompany.CompanyIdentifier = company.CompanyIdentifier;
            if (company.DefaultAddress != null)
            {
                localCompany.DefaultAddress = GetLocalCompanyAddress(company.DefaultAddress);
            }
            if ((company.Addresses != null) && (company.Addresses.Count > 0))
            {
                // The unqualified CompanyAddress here is DorteRen.CompanyAddress. The enclosing
                // DorteRen namespace is searched before the file-level using directives, so the
                // local type wins over the service type of the same name.
                localCompany.Addresses = new List<CompanyAddress>();
                foreach (var address in company.Addresses)
                {
                    // The order and count of addresses are kept, and a null source entry yields a
                    // null local entry.
                    localCompany.Addresses.Add(GetLocalCompanyAddress(address));
                }
            }
            localCompany.PhoneNumber = company.PhoneNumber;
            localCompany.FaxNumber = company.FaxNumber;
            localCompany.WebSite = company.WebSite;
            localCompany.Territory = company.Territory;
            localCompany.Market = company.Market;
            localCompany.Type = company.Type;
            localCompany.Status = company.Status;
            localCompany.AccountNumber = company.AccountNumber;
            localCompany.DefaultContactId = company.DefaultContactId;
            localCompany.DefaultBillingContactId = company.DefaultBillingContactId;
            localCompany.LastUpdated = company.LastUpdated;
            return localCompany;
        }
        /// <summary>
        /// The unqualified CompanyAddress parameter resolves to the local DorteRen.CompanyAddress,
        /// for the same namespace-lookup reason as in GetLocalCompany. The method copies ids and
        /// flags directly and rebuilds the street lines. A null address returns null.
        /// </summary>
        internal DorteRen.CompanyApiService.CompanyAddress GetApiCompanyAddress(CompanyAddress companyAddress, DorteRen.CompanyApiService.CompanyAddress api2CompanyAddress)
        {
            if (companyAddress == null)
                return null;

            DorteRen.CompanyApiService.CompanyAddress apiCompanyAddress = new DorteRen.CompanyApiService.CompanyAddress();
            apiCompanyAddress.Id = companyAddress.Id;
            apiCompanyAddress.DefaultFlag = companyAddress.DefaultFlag;
            apiCompanyAddress.CompanyId = companyAddress.CompanyId;
            apiCompanyAddress.SiteName = companyAddress.SiteName;
            apiCompanyAddress.InactiveFlag = companyAddress.InactiveFlag;
            // Street lines are copied into a new ArrayOfString only when there is at least one
            // line. Null or zero lines leave the target's StreetLines at its constructor default.
            if ((companyAddress.StreetLines != null) && (companyAddress.StreetLines.Count > 0))
            {
                apiCompanyAddress.StreetLines = new DorteRen.CompanyApiService.ArrayOfString();
                foreach (var streetLine in companyAddress.StreetLines)
                {
                    // Lines are appended in source order, and a null or blank line is added as it
                    // is. For example, ["line A", "line B"] becomes a two-item ArrayOfString in
                    // the same order.
                    apiCompanyAddress.StreetLines.Add(streetLine);
                }
            }
            apiCompanyAddress.City = companyAddress.City;
            apiCompanyAddress.State = companyAddress.State;
            apiCompanyAddress.Zip = companyAddress.Zip;
            apiCompanyAddress.Country = companyAddress.Country;
            return apiCompanyAddress;
        }
        /// <summary>
        /// Reverse of GetApiCompanyAddress. It copies the ids, flags, city, state, zip and country,
        /// and rebuilds StreetLines as a new List&lt;string&gt;. A null address returns null.
        /// </summary>
        internal DorteRen.CompanyAddress GetLocalCompanyAddress(DorteRen.CompanyApiService.CompanyAddress companyAddress)
        {
            if (companyAddress == null)
                return null;

            DorteRen.CompanyAddress localCompanyAddress = new DorteRen.CompanyAddress();
            localCompanyAddress.Id = companyAddress.Id;
            localCompanyAddress.DefaultFlag = companyAddress.DefaultFlag;
            localCompanyAddress.CompanyId = companyAddress.CompanyId;
            localCompanyAddress.SiteName = companyAddress.SiteName;
            localCompanyAddress.InactiveFlag = companyAddress.InactiveFlag;
            // The same non-empty rule as the other direction applies: zero street lines leaves the
            // local StreetLines at its default rather than setting an empty list.
            if ((companyAddress.StreetLines != null) && (companyAddress.StreetLines.Count > 0))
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
        /// Maps a bare local Address, which has street lines and locality fields but no id, company
        /// link or flags, to the service-side Address. The street-line handling matches
        /// GetApiCompanyAddress. A null address returns null.
        /// </summary>
        internal DorteRen.CompanyApiService.Address GetApiAddress(Address address, DorteRen.CompanyApiService.Address api2Address)
        {
            if (address == null)
                return null;

            DorteRen.CompanyApiService.Address apiAddress = new DorteRen.CompanyApiService.Address();
            // A new ArrayOfString is filled only for a non-empty source. With no lines, the
            // target's StreetLines is never assigned.
            if ((address.StreetLines != null) && (address.StreetLines.Count > 0))
            {
                apiAddress.StreetLines = new DorteRen.CompanyApiService.ArrayOfString();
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
        /// Builds a local Address from the service-side one, copying City, State, Zip and Country
        /// directly and rebuilding StreetLines into a new List&lt;string&gt;. A null address
        /// returns null.
        /// </summary>
        internal DorteRen.Address GetLocalAddress(DorteRen.CompanyApiService.Address address)
        {
            if (address == null)
                return null;

            // Unqualified Address resolves to DorteRen.Address through the enclosing namespace,
            // matching the declared local type.
            DorteRen.Address localAddress = new Address();
            // Lines are copied only when at least one exists, in source order, including any null
            // entries.
            if ((address.StreetLines != null) && (address.StreetLines.Count > 0))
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
        /// Copies a flat company search row, with one-line address fields rather than nested
        /// address objects, into the service-side CompanyFindResult. A null row returns null. The
        /// unqualified parameter type is the local DorteRen.CompanyFindResult.
        /// </summary>
        internal DorteRen.CompanyApiService.CompanyFindResult GetApiCompanyFindResult(CompanyFindResult companyFindResult, DorteRen.CompanyApiService.CompanyFindResult api2CompanyFindResult)
        {
            if (companyFindResult == null)
                return null;

            return new DorteRen.CompanyApiService.CompanyFindResult
                {
                    Id = companyFindResult.Id,
                    CompanyName = companyFindResult.CompanyName,
                    CompanyIdentifier = companyFindResult.CompanyIdentifier,
                    PhoneNumber = companyFindResult.PhoneNumber,
                    FaxNumber = companyFindResult.FaxNumber,
                    AddressLine1 = companyFindResult.AddressLine1,
                    AddressLine2 = companyFindResult.AddressLine2,
                    City = companyFindResult.City,
                    State = companyFindResult.State,
                    Zip = companyFindResult.Zip,
                    Country = companyFindResult.Country,
                    Type = companyFindResult.Type,
                    Status = companyFindResult.Status,
                    Territory = companyFindResult.Territory,
                    Website = companyFindResult.Website,
                    Market = companyFindResult.Market,
                    DefaultContactId = companyFindResult.DefaultContactId,
                    DefaultBillingContactId = companyFindResult.DefaultBillingContactId,
                    UpdatedBy = companyFindResult.UpdatedBy,
                    LastUpdated = companyFindResult.LastUpdated,
                };
        }
        /// <summary>
        /// Converts one service-side company search row into the local CompanyFindResult, with the
        /// same properties in the same order as GetApiCompanyFindResult. A null row returns null.
        /// </summary>
        internal DorteRen.CompanyFindResult GetLocalCompanyFindResult(DorteRen.CompanyApiService.CompanyFindResult companyFindResult)
        {
            if (companyFindResult == null)
                return null;

            return new DorteRen.CompanyFindResult
                {
                    Id = companyFindResult.Id,
                    CompanyName = companyFindResult.CompanyName,
                    CompanyIdentifier = companyFindResult.CompanyIdentifier,
                    PhoneNumber = companyFindResult.PhoneNumber,
                    FaxNumber = companyFindResult.FaxNumber,
                    AddressLine1 = companyFindResult.AddressLine1,
                    AddressLine2 = companyFindResult.AddressLine2,
                    City = companyFindResult.City,
                    State = companyFindResult.State,
                    Zip = companyFindResult.Zip,
                    Country = companyFindResult.Country,
                    Type = companyFindResult.Type,
                    Status = companyFindResult.Status,
                    Territory = companyFindResult.Territory,
                    Website = companyFindResult.Website,
                    Market = companyFindResult.Market,
                    DefaultContactId = companyFindResult.DefaultContactId,
                    DefaultBillingContactId = companyFindResult.DefaultBillingContactId,
                    UpdatedBy = companyFindResult.UpdatedBy,
                    LastUpdated = companyFindResult.LastUpdated,
                };
        }
        /// <summary>
        /// Copies a local CompanyProfile into the service-side one, including the ten numbered user
        /// fields and CalendarId. A null profile returns null. The profile has no nested objects,
        /// so the initializer assigns each value directly.
        /// </summary>
        internal DorteRen.CompanyApiService.CompanyProfile GetApiCompanyProfile(CompanyProfile companyProfile, DorteRen.CompanyApiService.CompanyProfile api2CompanyProfile)
        {
            if (companyProfile == null)
                return null;

            return new DorteRen.CompanyApiService.CompanyProfile
            {
                SicCode = companyProfile.SicCode,
                SicDescription = companyProfile.SicDescription,
                RevenueYear = companyProfile.RevenueYear,
                AnnualRevenue = companyProfile.AnnualRevenue,
                NumberOfEmployees = companyProfile.NumberOfEmployees,
                ParentCompanyId = companyProfile.ParentCompanyId,
                OwnershipType = companyProfile.OwnershipType,
                TimeZone = companyProfile.TimeZone,
                LeadSource = companyProfile.LeadSource,
                IsLead = companyProfile.IsLead,
                IsUnsubscribedFromEmail = companyProfile.IsUnsubscribedFromEmail,
                UserField1 = companyProfile.UserField1,
                UserField2 = companyProfile.UserField2,
                UserField3 = companyProfile.UserField3,
                UserField4 = companyProfile.UserField4,
                UserField5 = companyProfile.UserField5,
                UserField6 = companyProfile.UserField6,
                UserField7 = companyProfile.UserField7,
                UserField8 = companyProfile.UserField8,
                UserField9 = companyProfile.UserField9,
                UserField10 = companyProfile.UserField10,
                CalendarId = companyProfile.CalendarId,
            };
        }
        /// <summary>
        /// Reverse of GetApiCompanyProfile. It copies the same properties, from SicCode through
        /// CalendarId, into a new local CompanyProfile, or returns null for null input.
        /// </summary>
        internal DorteRen.CompanyProfile GetLocalCompanyProfile(DorteRen.CompanyApiService.CompanyProfile companyProfile)
        {
            if (companyProfile == null)
                return null;

            return new DorteRen.CompanyProfile
            {
                SicCode = companyProfile.SicCode,
                SicDescription = companyProfile.SicDescription,
                RevenueYear = companyProfile.RevenueYear,
                AnnualRevenue = companyProfile.AnnualRevenue,
                NumberOfEmployees = companyProfile.NumberOfEmployees,
                ParentCompanyId = companyProfile.ParentCompanyId,
                OwnershipType = companyProfile.OwnershipType,
                TimeZone = companyProfile.TimeZone,
                LeadSource = companyProfile.LeadSource,
                IsLead = companyProfile.IsLead,
                IsUnsubscribedFromEmail = companyProfile.IsUnsubscribedFromEmail,
                UserField1 = companyProfile.UserField1,
                UserField2 = companyProfile.UserField2,
                UserField3 = companyProfile.UserField3,
                UserField4 = companyProfile.UserField4,
                UserField5 = companyProfile.UserField5,
                UserField6 = companyProfile.UserField6,
                UserField7 = companyProfile.UserField7,
                UserField8 = companyProfile.UserField8,
                UserField9 = companyProfile.UserField9,
                UserField10 = companyProfile.UserField10,
                CalendarId = companyProfile.CalendarId,
            };
        }
        /// <summary>
        /// Copies a local note's id, type, text, flag and audit fields into a service-side Note. A
        /// null note returns null. The audit values EnteredBy, UpdatedBy and LastUpdated are passed
        /// through as given and are not set here.
        /// </summary>
        internal DorteRen.CompanyApiService.Note GetApiNote(Note note, DorteRen.CompanyApiService.Note api2Note)
        {
            if (note == null)
                return null;

            return new DorteRen.CompanyApiService.Note
            {
                Id = note.Id,
                NoteType = note.NoteType,
                NoteText = note.NoteText,
                IsFlagged = note.IsFlagged,
                EnteredBy = note.EnteredBy,
                UpdatedBy = note.UpdatedBy,
                LastUpdated = note.LastUpdated,
            };
        }
        /// <summary>
        /// Builds a local Note from the service-side Note with the same seven properties, or
        /// returns null for null input.
        /// </summary>
        internal DorteRen.Note GetLocalNote(DorteRen.CompanyApiService.Note note)
        {
            if (note == null)
                return null;

            return new DorteRen.Note
            {
                Id = note.Id,
                NoteType = note.NoteType,
                NoteText = note.NoteText,
                IsFlagged = note.IsFlagged,
                EnteredBy = note.EnteredBy,
                UpdatedBy = note.UpdatedBy,
                LastUpdated = note.LastUpdated,
            };
        }
        #endregion 


        #region Configuration mappings
        /// <summary>
        /// Builds a service-side Configuration from a local one. It copies the identity, location,
        /// backup, network and hardware fields directly, then maps the question list and the vendor
        /// and manufacturer companies through their helpers. A null configuration returns null. The
        /// long field list must match GetLocalConfiguration, or a round trip will lose fields.
        /// </summary>
        internal DorteRen.ConfigurationApiService.Configuration GetApiConfiguration(DorteRen.Configuration configuration, DorteRen.ConfigurationApiService.Configuration api2Configuration)
        {
            if (configuration == null)
                return null;

            DorteRen.ConfigurationApiService.Configuration apiConfiguration = new DorteRen.ConfigurationApiService.Configuration();
            apiConfiguration.Id = configuration.Id;
            apiConfiguration.ConfigurationTypeId = configuration.ConfigurationTypeId;
            apiConfiguration.ConfigurationType = configuration.ConfigurationType;
            apiConfiguration.StatusId = configuration.StatusId;
            apiConfiguration.Status = configuration.Status;
            apiConfiguration.ConfigurationName = configuration.ConfigurationName;
            apiConfiguration.ContactName = configuration.ContactName;
            apiConfiguration.CompanyName = configuration.CompanyName;
            apiConfiguration.CompanyId = configuration.CompanyId;
            apiConfiguration.ContactId = configuration.ContactId;
            apiConfiguration.LocationId = configuration.LocationId;
            apiConfiguration.BusinessUnitId = configuration.BusinessUnitId;
            apiConfiguration.DeviceIdentifier = configuration.DeviceIdentifier;
            apiConfiguration.SerialNumber = configuration.SerialNumber;
            apiConfiguration.ModelNumber = configuration.ModelNumber;
            apiConfiguration.TagNumber = configuration.TagNumber;
            apiConfiguration.PurchaseDate = configuration.PurchaseDate;
            apiConfiguration.InstallationDate = configuration.InstallationDate;
            apiConfiguration.InstalledBy = configuration.InstalledBy;
            apiConfiguration.WarrantyExpiration = configuration.WarrantyExpiration;
            apiConfiguration.LastUpdated = configuration.LastUpdated;
            apiConfiguration.UpdatedBy = configuration.UpdatedBy;
            apiConfiguration.AddressId = configuration.AddressId;
            apiConfiguration.AddressLine1 = configuration.AddressLine1;
            apiConfiguration.AddressLine2 = configuration.AddressLine2;
            apiConfiguration.City = configuration.City;
            apiConfiguration.State = configuration.State;
            apiConfiguration.ZipCode = configuration.ZipCode;
            apiConfiguration.Country = configuration.Country;
            apiConfiguration.VendorNotes = configuration.VendorNotes;
            apiConfiguration.Notes = configuration.Notes;
            apiConfiguration.MacAddress = configuration.MacAddress;
            apiConfiguration.LastLoginName = configuration.LastLoginName;
            apiConfiguration.BillFlag = configuration.BillFlag;
            apiConfiguration.BackupSuccesses = configuration.BackupSuccesses;
            apiConfiguration.BackupIncomplete = configuration.BackupIncomplete;
            apiConfiguration.BackupFailed = configuration.BackupFailed;
            apiConfiguration.BackupRestores = configuration.BackupRestores;
            apiConfiguration.LastBackupDate = configuration.LastBackupDate;
            apiConfiguration.BackupServerName = configuration.BackupServerName;
            apiConfiguration.BackupBillableSpaceGb = configuration.BackupBillableSpaceGb;
            apiConfiguration.BackupProtectedDeviceList = configuration.BackupProtectedDeviceList;
            apiConfiguration.BackupYear = configuration.BackupYear;
            apiConfiguration.BackupMonth = configuration.BackupMonth;
            apiConfiguration.IPAddress = configuration.IPAddress;
            apiConfiguration.DefaultGateway = configuration.DefaultGateway;
            apiConfiguration.OSType = configuration.OSType;
            apiConfiguration.OSInfo = configuration.OSInfo;
            apiConfiguration.CPUSpeed = configuration.CPUSpeed;
            apiConfiguration.RAM = configuration.RAM;
            apiConfiguration.LocalHardDrives = configuration.LocalHardDrives;
            apiConfiguration.IsActive = configuration.IsActive;
            apiConfiguration.ParentConfigurationId = configuration.ParentConfigurationId;
            // Questions are mapped only when at least one exists. A null or empty list leaves the
            // target's ConfigurationQuestions at its constructor default.
            if ((configuration.ConfigurationQuestions != null) && (configuration.ConfigurationQuestions.Count > 0))
            {
                apiConfiguration.ConfigurationQuestions = new List<DorteRen.ConfigurationApiService.ConfigurationQuestion>();
                foreach (var configurationQuestion in configuration.ConfigurationQuestions)
                {
                    // Each question is converted in order, keeping SequenceNumber and position. A
                    // null entry becomes null in the target list.
                    apiConfiguration.ConfigurationQuestions.Add(GetApiConfigurationQuestion(configurationQuestion, new DorteRen.ConfigurationApiService.ConfigurationQuestion()));
                }
            }
            // A null vendor is skipped, so the target's VendorCompany keeps its constructor
            // default.
            if (configuration.VendorCompany != null)
            {
                apiConfiguration.VendorCompany = GetApiVendorCompany(configuration.VendorCompany, new DorteRen.ConfigurationApiService.VendorCompany());
            }
            // The same null rule applies to the manufacturer: it is converted only when present.
            if (configuration.ManufacturerCompany != null)
            {
                apiConfiguration.ManufacturerCompany = GetApiManufacturerCompany(configuration.ManufacturerCompany, new DorteRen.ConfigurationApiService.ManufacturerCompany());
            }
            return apiConfiguration;
        }
        /// <summary>
        /// Reverse of GetApiConfiguration. It copies the same scalar fields into a new local
        /// Configuration and maps questions, vendor and manufacturer through the local helpers. A
        /// null input returns null.
        /// </summary>
        internal DorteRen.Configuration GetLocalConfiguration(DorteRen.ConfigurationApiService.Configuration configuration)
        {
            if (configuration == null)
                return null;

            DorteRen.Configuration localConfiguration = new DorteRen.Configuration();
            localConfiguration.Id = configuration.Id;
            localConfiguration.ConfigurationTypeId = configuration.ConfigurationTypeId;
            localConfiguration.ConfigurationType = configuration.ConfigurationType;
            localConfiguration.StatusId = configuration.StatusId;
            localConfiguration.Status = configuration.Status;
            localConfiguration.ConfigurationName = configuration.ConfigurationName;
            localConfiguration.ContactName = configuration.ContactName;
            localConfiguration.CompanyName = configuration.CompanyName;
            localConfiguration.CompanyId = configuration.CompanyId;
            localConfiguration.ContactId = configuration.ContactId;
            localConfiguration.LocationId = configuration.LocationId;
            localConfiguration.BusinessUnitId = configuration.BusinessUnitId;
            localConfiguration.DeviceIdentifier = configuration.DeviceIdentifier;
            localConfiguration.SerialNumber = configuration.SerialNumber;
            localConfiguration.ModelNumber = configuration.ModelNumber;
            localConfiguration.TagNumber = configuration.TagNumber;
            localConfiguration.PurchaseDate = configuration.PurchaseDate;
            localConfiguration.InstallationDate = configuration.InstallationDate;
            localConfiguration.InstalledBy = configuration.InstalledBy;
            localConfiguration.WarrantyExpiration = configuration.WarrantyExpiration;
            localConfiguration.LastUpdated = configuration.LastUpdated;
            localConfiguration.UpdatedBy = configuration.UpdatedBy;
            localConfiguration.AddressId = configuration.AddressId;
            localConfiguration.AddressLine1 = configuration.AddressLine1;
            localConfiguration.AddressLine2 = configuration.AddressLine2;
            localConfiguration.City = configuration.City;
            localConfiguration.State = configuration.State;
            localConfiguration.ZipCode = configuration.ZipCode;
            localConfiguration.Country = configuration.Country;
            localConfiguration.VendorNotes = configuration.VendorNotes;
            localConfiguration.Notes = configuration.Notes;
            localConfiguration.MacAddress = configuration.MacAddress;
            localConfiguration.LastLoginName = configuration.LastLoginName;
            localConfiguration.BillFlag = configuration.BillFlag;
            localConfiguration.BackupSuccesses = configuration.BackupSuccesses;
            localConfiguration.BackupIncomplete = configuration.BackupIncomplete;
            localConfiguration.BackupFailed = configuration.BackupFailed;
            localConfiguration.BackupRestores = configuration.BackupRestores;
            localConfiguration.LastBackupDate = configuration.LastBackupDate;
            localConfiguration.BackupServerName = configuration.BackupServerName;
            localConfiguration.BackupBillableSpaceGb = configuration.BackupBillableSpaceGb;
            localConfiguration.BackupProtectedDeviceList = configuration.BackupProtectedDeviceList;
            localConfiguration.BackupYear = configuration.BackupYear;
            localConfiguration.BackupMonth = configuration.BackupMonth;
            localConfiguration.IPAddress = configuration.IPAddress;
            localConfiguration.DefaultGateway = configuration.DefaultGateway;
            localConfiguration.OSType = configuration.OSType;
            localConfiguration.OSInfo = configuration.OSInfo;
            localConfiguration.CPUSpeed = configuration.CPUSpeed;
            localConfiguration.RAM = configuration.RAM;
            localConfiguration.LocalHardDrives = configuration.LocalHardDrives;
            localConfiguration.IsActive = configuration.IsActive;
            localConfiguration.ParentConfigurationId = configuration.ParentConfigurationId;
            // The local question list is created only for a non-empty source, and entries are
            // converted one by one in source order.
            if ((configuration.ConfigurationQuestions != null) && (configuration.ConfigurationQuestions.Count > 0))
            {
                localConfiguration.ConfigurationQuestions = new List<DorteRen.ConfigurationQuestion>();
                foreach (var configurationQuestion in configuration.ConfigurationQuestions)
                {
                    localConfiguration.ConfigurationQuestions.Add(GetLocalConfigurationQuestion(configurationQuestion));
                }
            }
            // Vendor and manufacturer are converted independently. Either may be present without
            // the other, and an absent one stays at its default.
            if (configuration.VendorCompany != null)
            {
                localConfiguration.VendorCompany = GetLocalVendorCompany(configuration.VendorCompany);
            }
            if (configuration.ManufacturerCompany != null)
            {
                localConfiguration.ManufacturerCompany = GetLocalManufacturerCompany(configuration.ManufacturerCompany);
            }
            return localConfiguration;
        }
        /// <summary>
        /// Copies one configuration question, including its field type, decimal count and answer,
        /// into the service-side type. A null question returns null. The answer is assigned as it
        /// is, without being checked against FieldType or NumberOfDecimals.
        /// </summary>
        internal DorteRen.ConfigurationApiService.ConfigurationQuestion GetApiConfigurationQuestion(DorteRen.ConfigurationQuestion configurationQuestion, DorteRen.ConfigurationApiService.ConfigurationQuestion api2ConfigurationQuestion)
        {
            if (configurationQuestion == null)
                return null;

            return new DorteRen.ConfigurationApiService.ConfigurationQuestion
            {
                Id = configurationQuestion.Id,
                QuestionId = configurationQuestion.QuestionId,
                Question = configurationQuestion.Question,
                SequenceNumber = configurationQuestion.SequenceNumber,
                FieldType = configurationQuestion.FieldType,
                NumberOfDecimals = configurationQuestion.NumberOfDecimals,
                Answer = configurationQuestion.Answer,
            };
        }
        /// <summary>
        /// Reverse of GetApiConfigurationQuestion. It copies the same seven properties into a new
        /// local ConfigurationQuestion, or returns null for null input.
        /// </summary>
        internal DorteRen.ConfigurationQuestion GetLocalConfigurationQuestion(DorteRen.ConfigurationApiService.ConfigurationQuestion configurationQuestion)
        {
            if (configurationQuestion == null)
                return null;

            return new DorteRen.ConfigurationQuestion
            {
                Id = configurationQuestion.Id,
                QuestionId = configurationQuestion.QuestionId,
                Question = configurationQuestion.Question,
                SequenceNumber = configurationQuestion.SequenceNumber,
                FieldType = configurationQuestion.FieldType,
                NumberOfDecimals = configurationQuestion.NumberOfDecimals,
                Answer = configurationQuestion.Answer,
            };
        }
        /// <summary>
        /// Carries a vendor's Id and Name into the service-side VendorCompany. A null vendor
        /// returns null, though GetApiConfiguration checks for null before calling.
        /// </summary>
        internal DorteRen.ConfigurationApiService.VendorCompany GetApiVendorCompany(VendorCompany vendorCompany, DorteRen.ConfigurationApiService.VendorCompany api2VendorCompany)
        {
            if (vendorCompany == null)
                return null;

            return new DorteRen.ConfigurationApiService.VendorCompany
            {
                Id = vendorCompany.Id,
                Name = vendorCompany.Name,
            };
        }
        /// <summary>
        /// Builds a local VendorCompany from the service-side one with its Id and Name, or returns
        /// null for null input.
        /// </summary>
        internal DorteRen.VendorCompany GetLocalVendorCompany(DorteRen.ConfigurationApiService.VendorCompany vendorCompany)
        {
            if (vendorCompany == null)
                return null;

            return new DorteRen.VendorCompany
            {
                Id = vendorCompany.Id,
                Name = vendorCompany.Name,
            };
        }
        /// <summary>
        /// Carries a manufacturer's Id and Name into the service-side ManufacturerCompany, or
        /// returns null for null input. The unqualified parameter type resolves to the local
        /// DorteRen.ManufacturerCompany.
        /// </summary>
        internal DorteRen.ConfigurationApiService.ManufacturerCompany GetApiManufacturerCompany(ManufacturerCompany manufacturerCompany, DorteRen.ConfigurationApiService.ManufacturerCompany api2ManufacturerCompany)
        {
            if (manufacturerCompany == null)
                return null;

            return new DorteRen.ConfigurationApiService.ManufacturerCompany
            {
                Id = manufacturerCompany.Id,
                Name = manufacturerCompany.Name,
            };
        }
        /// <summary>
        /// Builds a local ManufacturerCompany from the service-side one with Id and Name, or
        /// returns null for null input.
        /// </summary>
        internal DorteRen.ManufacturerCompany GetLocalManufacturerCompany(DorteRen.ConfigurationApiService.ManufacturerCompany manufacturerCompany)
        {
            if (manufacturerCompany == null)
                return null;

            return new DorteRen.ManufacturerCompany
            {
                Id = manufacturerCompany.Id,
                Name = manufacturerCompany.Name,
            };
        }
        /// <summary>
        /// Copies a flat configuration search row into the service-side ConfigurationFindResult,
        /// including both the status and type ids and their names. A null row returns null. The
        /// unqualified parameter type is the local DorteRen.ConfigurationFindResult.
        /// </summary>
        internal DorteRen.ConfigurationApiService.ConfigurationFindResult GetApiConfigurationFindResult(ConfigurationFindResult configurationFindResult, DorteRen.ConfigurationApiService.ConfigurationFindResult api2ConfigurationFindResult)
        {
            if (configurationFindResult == null)
                return null;

            return new DorteRen.ConfigurationApiService.ConfigurationFindResult
            {
                Id = configurationFindResult.Id,
                ConfigurationName = configurationFindResult.ConfigurationName,
                ConfigurationTypeId = configurationFindResult.ConfigurationTypeId,
                ConfigurationType = configurationFindResult.ConfigurationType,
                CompanyId = configurationFindResult.CompanyId,
                CompanyIdentifier = configurationFindResult.CompanyIdentifier,
                StatusId = configurationFindResult.StatusId,
                Status = configurationFindResult.Status,
                ContactName = configurationFindResult.ContactName,
                SerialNumber = configurationFindResult.SerialNumber,
                ModelNumber = configurationFindResult.ModelNumber,
                TagNumber = configurationFindResult.TagNumber,
                WarrantyExpiration = configurationFindResult.WarrantyExpiration,
                InstalledBy = configurationFindResult.InstalledBy,
                ClosedFlag = configurationFindResult.ClosedFlag,
                UpdatedBy = configurationFindResult.UpdatedBy,
                LastUpdated = configurationFindResult.LastUpdated,
            };
        }
        /// <summary>
        /// Converts one service-side configuration search row into the local
        /// ConfigurationFindResult, with the same properties as GetApiConfigurationFindResult. A
        /// null row returns null.
        /// </summary>
        internal DorteRen.ConfigurationFindResult GetLocalConfigurationFindResult(DorteRen.ConfigurationApiService.ConfigurationFindResult configurationFindResult)
        {
            if (configurationFindResult == null)
                return null;

            return new DorteRen.ConfigurationFindResult
            {
                Id = configurationFindResult.Id,
                ConfigurationName = configurationFindResult.ConfigurationName,
                ConfigurationTypeId = configurationFindResult.ConfigurationTypeId,
                ConfigurationType = configurationFindResult.ConfigurationType,
                CompanyId = configurationFindResult.CompanyId,
                CompanyIdentifier = configurationFindResult.CompanyIdentifier,
                StatusId = configurationFindResult.StatusId,
                Status = configurationFindResult.Status,
                ContactName = configurationFindResult.ContactName,
                SerialNumber = configurationFindResult.SerialNumber,
                ModelNumber = configurationFindResult.ModelNumber,
                TagNumber = configurationFindResult.TagNumber,
                WarrantyExpiration = configurationFindResult.WarrantyExpiration,
                InstalledBy = configurationFindResult.InstalledBy,
                ClosedFlag = configurationFindResult.ClosedFlag,
                UpdatedBy = configurationFindResult.UpdatedBy,
                LastUpdated = configurationFindResult.LastUpdated,
            };
        }
        #endregion
        
    }

}
