// Stand-in for the Act! CRM framework (Act.Framework): the contact members that the WeltaFen Act!
// parts call (name parts, fields by name, field descriptors, a contact as a list, lookup results).
using System.Collections.Generic;
using System.Linq;
using Act.Framework.ComponentModel;
using Act.Framework.Lookups;
using Act.Framework.MutableEntities;
using Act.Shared.Collections;

namespace Act.Framework.Contacts
{
    public partial class Contact
    {
        public string FirstName { get { return Get<string>("FIRSTNAME"); } set { Set("FIRSTNAME", value); } }
        public string LastName { get { return Get<string>("LASTNAME"); } set { Set("LASTNAME", value); } }
        public EntityFields ContactFields { get { return Fields; } }
    }

    public partial class ContactManager
    {
        public ContactList GetContacts() { return GetContacts(null); }

        public ContactList GetContactAsContactList(Contact contact) { return new ContactList { contact }; }

        public ContactFieldDescriptorList GetContactFieldDescriptors()
        {
            ContactFieldDescriptorList list = new ContactFieldDescriptorList();
            list.AddRange(GetFieldDescriptors().Select(d => new ContactFieldDescriptor(d)));
            return list;
        }

        /// <summary>The descriptor of a contact field by real or display name; an unknown name throws.</summary>
        public ContactFieldDescriptor GetContactFieldDescriptor(string name, bool isReal)
        {
            return new ContactFieldDescriptor(EntityFields.Descriptor(Kind, Framework, name, isReal));
        }
    }

    public partial class ContactFieldDescriptor : MutableEntityFieldDescriptor
    {
        public ContactFieldDescriptor(DBFieldDescriptor descriptor) : base(descriptor) { }
    }

    public partial class ContactFieldDescriptorList : List<ContactFieldDescriptor>
    {
    }

    /// <summary>The contacts a lookup found.</summary>
    public partial class ContactListHandle
    {
        private readonly Lookup _lookup;

        private ContactListHandle(Lookup lookup) { _lookup = lookup; }

        public static implicit operator ContactListHandle(Lookup lookup) { return new ContactListHandle(lookup); }

        public ContactList GetContacts(SortCriteria[] sortCriteria) { return _lookup.GetContacts(sortCriteria); }
    }
}
