/*
 * Finds a contact by reference, name or email through search requests to the contacts resource.
 * The contact type given at construction narrows name and email searches but is left out of
 * reference searches, so a reference search can return a contact of any type. Nothing is cached;
 * each call is a new request.
 */
using System.Linq;
using WeltaFen.SageOne.Api.Objects.Contact;
using WeltaFen.SageOne.Objects;

namespace WeltaFen.SageOne.Api.Lookup
{
    public class ContactLookup : BaseLookup<Contact>
    {
        private ContactTypeIdEnum _contactTypeId;
        public ContactTypeIdEnum ContactType => _contactTypeId;

        public ContactLookup(SageOneApiClient client, ContactTypeIdEnum contactTypeId) : base(client)
        {
            _contactTypeId = contactTypeId;
        }

        protected override string GetResource()
        {
            return "contacts";
        }

        public Contact GetContactByReference(string reference)
        {
            System.Collections.Specialized.NameValueCollection parameters = GetParameters(false);
            parameters.Add("search", reference);

            // Only a contact whose reference equals the search text exactly is kept; the first
            // such contact wins, or null.
            return GetRecords(parameters).FirstOrDefault(c => c.reference == reference);
        }

        public Contact GetContactByName(string name)
        {
            System.Collections.Specialized.NameValueCollection parameters = GetParameters();
            parameters.Add("search", name);

            return GetRecords(parameters).FirstOrDefault(c => c.name == name);
        }

        public Contact GetContactByEmail(string email)
        {
            System.Collections.Specialized.NameValueCollection parameters = GetParameters();
            parameters.Add("email", email);

            // Here there is no exact-match filter: the first record the email query returns is
            // taken, or null when it returns none.
            return GetRecords(parameters).FirstOrDefault();
        }

        private System.Collections.Specialized.NameValueCollection GetParameters(bool includeContactTypeId = true)
        {
            System.Collections.Specialized.NameValueCollection parameters = new System.Collections.Specialized.NameValueCollection();

            if (includeContactTypeId)
            {
                // Enum ToString gives the member name, so the type is sent by name rather than by
                // number.
                parameters.Add("contact_type_id", _contactTypeId.ToString());
            }

            parameters.Add("attributes", "id,name,reference");

            return parameters;
        }
    }
}
