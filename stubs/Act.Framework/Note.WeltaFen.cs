// Stand-in for the Act! CRM framework (Act.Framework): a note about a contact written and managed by
// the logged-on user, as the WeltaFen Act! parts create it.
using System;
using Act.Framework.Contacts;

namespace Act.Framework.Notes
{
    public partial class NoteManager
    {
        public Note CreateNote(NoteType noteType, string text, DateTime displayDate, bool isPrivate, Contact contact)
        {
            Guid user = Framework.CurrentUser.ID;
            return CreateNote(noteType, text, displayDate, isPrivate, contact, user, user);
        }
    }
}
