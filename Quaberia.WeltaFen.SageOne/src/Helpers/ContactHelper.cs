using System;
using System.Linq;
using Quaberia.Core;
using WeltaFen.SageOne.Api.Lookup;
using WeltaFen.SageOne.Api.Objects.Contact;
using WeltaFen.SageOne.Objects;

namespace WeltaFen.SageOne.Helpers
{
    /// <summary>
    /// Finds the contact a record means, makes references for new contacts and prepares addresses
    /// for upload.
    /// </summary>
    public static class ContactHelper
    {
        /// <summary>
        /// The id of the contact with the reference, else the one imported under the external id
        /// (by this workflow), else the one with the name, else the one with the email; empty when
        /// none matches.
        /// </summary>
        public static string MatchContact(ContactLookup lookup, string workflowId, string reference, string externalId, string name, string email = null)
        {
            Contact contact = null;
            if (!String.IsNullOrEmpty(reference)) contact = lookup.GetContactByReference(reference);
            if (contact == null && !String.IsNullOrEmpty(externalId) && RunTime.Truth != null && RunTime.Truth.RecordExistsWithExternalId(new Contact(), externalId, workflowId))
                return RunTime.Truth.GetInternalId(new Contact(), externalId, workflowId);
            if (contact == null && !String.IsNullOrEmpty(name)) contact = lookup.GetContactByName(name);
            if (contact == null && !String.IsNullOrEmpty(email)) contact = lookup.GetContactByEmail(email);
            return contact != null ? contact.id : String.Empty;
        }

        /// <summary>
        /// A reference made of the mask, the first letters of the name the convention picks and
        /// the lowest number not yet taken, e.g. ACME001; null when generation is off.
        /// </summary>
        public static string GenerateReference(ContactLookup lookup, string name, string contactPerson, AutoGenerateReferenceSettings settings)
        {
            if (!settings.AutoGenerateReferences) return null;

            var source = settings.ReferenceConvention == AutoGenerateReferenceConventionEnum.CompanyOtherwiseMainContactName
                ? (String.IsNullOrEmpty(name) ? contactPerson : name)
                : (String.IsNullOrEmpty(contactPerson) ? name : contactPerson);
            var letters = new String((source ?? String.Empty).Where(Char.IsLetter).ToArray()).ToUpperInvariant();
            var prefix = (settings.Mask ?? String.Empty) + letters.Substring(0, Math.Min(letters.Length, settings.AlphabeticLength));

            for (var number = 1; ; number++)
            {
                var reference = prefix + number.ToString().PadLeft(settings.NumericLength, '0');
                if (lookup.GetContactByReference(reference) == null) return reference;
            }
        }

        /// <summary>
        /// Sends the country (its ISO code) and the address type by id only.
        /// </summary>
        public static void ProcessAddressForUpload(Address address)
        {
            if (String.IsNullOrEmpty(address.country_id) && address.country != null) address.country_id = address.country.id;
            address.country = null;
            if (String.IsNullOrEmpty(address.address_type_id) && address.address_type != null) address.address_type_id = address.address_type.id;
            address.address_type = null;
        }
    }
}
