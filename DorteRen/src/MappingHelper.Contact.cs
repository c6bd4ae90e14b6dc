using System.Linq;

namespace DorteRen
{
    /// <summary>
    /// The conversions between the client's contacts and the Contact API service's, which the contact
    /// API uses.
    /// </summary>
    internal partial class MappingHelper
    {
        internal ContactApiService.Contact GetApiContact(Contact contact)
        {
            if (contact == null)
            {
                return null;
            }

            return new ContactApiService.Contact
            {
                AddressId = contact.AddressId,
                Anniversary = contact.Anniversary,
                AssistantId = contact.AssistantId,
                BirthDay = contact.BirthDay,
                Children = contact.Children,
                CompanyAddressInfo = GetApiContactCompanyAddressInfo(contact.CompanyAddressInfo),
                CompanyIdentifier = contact.CompanyIdentifier,
                DisablePortalLogin = contact.DisablePortalLogin,
                Email = contact.Email,
                Emails = contact.Emails?.Select(i => GetApiContactCommunicationItem(i)).ToList(),
                Fax = contact.Fax,
                Faxes = contact.Faxes?.Select(i => GetApiContactCommunicationItem(i)).ToList(),
                FaxExt = contact.FaxExt,
                FirstName = contact.FirstName,
                Gender = GetEnumValue<ContactApiService.ApiGender>(contact.Gender.ToString()),
                Id = contact.Id,
                Inactive = contact.Inactive,
                LastName = contact.LastName,
                LastUpdated = contact.LastUpdated,
                ManagerId = contact.ManagerId,
                Married = contact.Married,
                NickName = contact.NickName,
                PersonalAddress = GetApiContactAddress(contact.PersonalAddress),
                PersonalAddressFlag = contact.PersonalAddressFlag,
                Phone = contact.Phone,
                PhoneExt = contact.PhoneExt,
                Phones = contact.Phones?.Select(i => GetApiContactCommunicationItem(i)).ToList(),
                PortalPassword = contact.PortalPassword,
                PortalSecurityLevel = contact.PortalSecurityLevel,
                Relationship = contact.Relationship,
                School = contact.School,
                SID = contact.SID,
                SignificantOther = contact.SignificantOther,
                SiteName = contact.SiteName,
                Title = contact.Title,
                Type = contact.Type,
                UnsubscribeFlag = contact.UnsubscribeFlag,
                UpdatedBy = contact.UpdatedBy,
            };
        }

        internal Contact GetLocalContact(ContactApiService.Contact contact)
        {
            if (contact == null)
            {
                return null;
            }

            return new Contact
            {
                AddressId = contact.AddressId,
                Anniversary = contact.Anniversary,
                AssistantId = contact.AssistantId,
                BirthDay = contact.BirthDay,
                Children = contact.Children,
                CompanyAddressInfo = GetLocalContactCompanyAddressInfo(contact.CompanyAddressInfo),
                CompanyIdentifier = contact.CompanyIdentifier,
                DisablePortalLogin = contact.DisablePortalLogin,
                Email = contact.Email,
                Emails = contact.Emails?.Select(i => GetLocalContactCommunicationItem(i)).ToList(),
                Fax = contact.Fax,
                Faxes = contact.Faxes?.Select(i => GetLocalContactCommunicationItem(i)).ToList(),
                FaxExt = contact.FaxExt,
                FirstName = contact.FirstName,
                Gender = GetEnumValue<ApiGender>(contact.Gender.ToString()),
                Id = contact.Id,
                Inactive = contact.Inactive,
                LastName = contact.LastName,
                LastUpdated = contact.LastUpdated,
                ManagerId = contact.ManagerId,
                Married = contact.Married,
                NickName = contact.NickName,
                PersonalAddress = GetLocalContactAddress(contact.PersonalAddress),
                PersonalAddressFlag = contact.PersonalAddressFlag,
                Phone = contact.Phone,
                PhoneExt = contact.PhoneExt,
                Phones = contact.Phones?.Select(i => GetLocalContactCommunicationItem(i)).ToList(),
                PortalPassword = contact.PortalPassword,
                PortalSecurityLevel = contact.PortalSecurityLevel,
                Relationship = contact.Relationship,
                School = contact.School,
                SID = contact.SID,
                SignificantOther = contact.SignificantOther,
                SiteName = contact.SiteName,
                Title = contact.Title,
                Type = contact.Type,
                UnsubscribeFlag = contact.UnsubscribeFlag,
                UpdatedBy = contact.UpdatedBy,
            };
        }

        internal ContactApiService.ContactCommunicationItem GetApiContactCommunicationItem(ContactCommunicationItem item)
        {
            if (item == null)
            {
                return null;
            }

            return new ContactApiService.ContactCommunicationItem
            {
                Type = (ContactApiService.CommunicationType?)(int?)item.Type,
                Id = item.Id,
                CommunicationTypeId = item.CommunicationTypeId,
                Description = item.Description,
                Value = item.Value,
                ValueExtension = item.ValueExtension,
                IsDefaultForType = item.IsDefaultForType,
            };
        }

        internal ContactCommunicationItem GetLocalContactCommunicationItem(ContactApiService.ContactCommunicationItem item)
        {
            if (item == null)
            {
                return null;
            }

            return new ContactCommunicationItem
            {
                Type = (CommunicationType?)(int?)item.Type,
                Id = item.Id,
                CommunicationTypeId = item.CommunicationTypeId,
                Description = item.Description,
                Value = item.Value,
                ValueExtension = item.ValueExtension,
                IsDefaultForType = item.IsDefaultForType,
            };
        }

        internal ContactApiService.CompanyAddressInfo GetApiContactCompanyAddressInfo(CompanyAddressInfo info)
        {
            return info == null ? null : new ContactApiService.CompanyAddressInfo { AddressLine1 = info.AddressLine1, AddressLine2 = info.AddressLine2, City = info.City, State = info.State, Zip = info.Zip, Country = info.Country };
        }

        internal CompanyAddressInfo GetLocalContactCompanyAddressInfo(ContactApiService.CompanyAddressInfo info)
        {
            return info == null ? null : new CompanyAddressInfo { AddressLine1 = info.AddressLine1, AddressLine2 = info.AddressLine2, City = info.City, State = info.State, Zip = info.Zip, Country = info.Country };
        }

        internal ContactApiService.Address GetApiContactAddress(Address address)
        {
            if (address == null)
            {
                return null;
            }

            var apiAddress = new ContactApiService.Address { City = address.City, State = address.State, Zip = address.Zip, Country = address.Country };
            if (address.StreetLines != null && address.StreetLines.Count > 0)
            {
                apiAddress.StreetLines = new ContactApiService.ArrayOfString();
                apiAddress.StreetLines.AddRange(address.StreetLines);
            }
            return apiAddress;
        }

        internal Address GetLocalContactAddress(ContactApiService.Address address)
        {
            return address == null ? null : new Address { StreetLines = address.StreetLines?.ToList(), City = address.City, State = address.State, Zip = address.Zip, Country = address.Country };
        }

        internal ContactFindResult GetLocalContactFindResult(ContactApiService.ContactFindResult findResult)
        {
            return findResult == null ? null : new ContactFindResult { Id = findResult.Id, FirstName = findResult.FirstName, CompanyId = findResult.CompanyId };
        }
    }
}
