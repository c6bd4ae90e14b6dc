// Stand-in for the Act! CRM framework (Act.Framework): adding contacts to a group's static members,
// as the WeltaFen Act! parts do (stored when the group updates).
using System.Linq;
using Act.Framework.Contacts;

namespace Act.Framework.Groups
{
    public partial class Group
    {
        public void AppendStaticContacts(ContactList contacts)
        {
            SetOwn("contacts", GetContacts(null).Concat(contacts));
        }
    }
}
