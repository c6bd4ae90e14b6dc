/*
 * Resolves an address id by matching the address name among the addresses of its contact.
 * Addresses are fetched once per contact id and kept in a dictionary keyed by that id. UpdateCache
 * lets a caller put a newly saved address into the same list, so later lookups find it without
 * another fetch.
 */
using System.Collections.Generic;
using System.Linq;
using WeltaFen.SageOne.Api.Objects.Contact;

namespace WeltaFen.SageOne.Api.Lookup
{
    public class AddressLookup : BaseLookup<Address>
    {
        private Dictionary<string, List<Address>> _cache;

        public AddressLookup(SageOneApiClient client) : base(client)
        {
            _cache = new Dictionary<string, List<Address>>();
        }

        protected override string GetResource()
        {
            return "addresses";
        }

        public string GetAddressId(Address address)
        {
            // The contact id comes from contact_id when it is non-empty, otherwise from the nested
            // contact's id; UpdateCache keys the cache the same way.
            string contactId = !string.IsNullOrEmpty(address.contact_id) ? address.contact_id : address.contact.id;

            if (!_cache.ContainsKey(contactId))
            {
                System.Collections.Specialized.NameValueCollection parameters = new System.Collections.Specialized.NameValueCollection();
                parameters.Add("attributes", "id,name,contact");
                parameters.Add("contact_id", contactId);
                _cache[contactId] = GetRecords(parameters);
            }

            var existing = _cache[contactId].FirstOrDefault(a => a.name == address.name);
            if (existing != null)
            {
                return existing.id;
            }

            return string.Empty;
        }

        public void UpdateCache(Address address)
        {
            string contactId = !string.IsNullOrEmpty(address.contact_id) ? address.contact_id : address.contact.id;

            if (!_cache.ContainsKey(contactId))
            {
                _cache[contactId] = new List<Address>();
            }

            var list = _cache[contactId];
            // Removing entries with the same id first means an updated address replaces its old
            // copy instead of sitting beside it as a duplicate.
            list.RemoveAll(a => a.id == address.id);
            list.Add(address);
        }
    }
}
