/*
 * Resolves a contact person id, by name or by email, among the persons of one address. The address
 * id comes from address_id or, when that is empty, from the nested address. Persons for each
 * address id are fetched once, with id, name and email, and kept in a dictionary, so later lookups
 * for the same address make no request. Both lookups return an empty string when nothing matches.
 */
using System.Collections.Generic;
using System.Linq;
using WeltaFen.SageOne.Api.Objects.Contact;

namespace WeltaFen.SageOne.Api.Lookup
{
    public class ContactPersonLookup : BaseLookup<ContactPerson>
    {
        private Dictionary<string, List<ContactPerson>> _cache;

        public ContactPersonLookup(SageOneApiClient client) : base(client)
        {
            _cache = new Dictionary<string, List<ContactPerson>>();
        }

        protected override string GetResource()
        {
            return "contact_persons";
        }

        public string GetContactPersonIdByName(ContactPerson contactPerson)
        {
            string addressId = GetAddressId(contactPerson);
            BuildCache(addressId);

            // BuildCache has just added the key if it was missing, so this indexer finds an entry.
            var existing = _cache[addressId].FirstOrDefault(a => a.name == contactPerson.name);
            if (existing != null)
            {
                return existing.id;
            }

            return string.Empty;
        }

        public string GetContactPersonIdByEmail(ContactPerson contactPerson)
        {
            string addressId = GetAddressId(contactPerson);
            BuildCache(addressId);

            // Email comparison is exact and case-sensitive, and the first match in the order
            // fetched wins, as with the name lookup.
            var existing = _cache[addressId].FirstOrDefault(a => a.email == contactPerson.email);
            if (existing != null)
            {
                return existing.id;
            }

            return string.Empty;
        }

        private string GetAddressId(ContactPerson contactPerson)
        {
            string addressId = contactPerson.address_id;
            if (string.IsNullOrEmpty(addressId) && contactPerson.address != null)
            {
                addressId = contactPerson.address.id;
            }
            return addressId;
        }

        private void BuildCache(string addressId)
        {
            if (!_cache.ContainsKey(addressId))
            {
                System.Collections.Specialized.NameValueCollection parameters = new System.Collections.Specialized.NameValueCollection();
                parameters.Add("attributes", "id,name,email");
                parameters.Add("address_id", addressId);
                _cache[addressId] = GetRecords(parameters);
            }
        }
    }
}
