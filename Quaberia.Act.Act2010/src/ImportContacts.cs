/*
 * Defines a workflow task that imports contacts. It has no settings of its own, and InstantiateApi
 * asks the inherited _quaberiaActApiManager for the contact API.
 */
using System;
using Act.Framework.Contacts;
using Quaberia.Act.Objects;
using Quaberia.Core.Attributes;

namespace Quaberia.Act.Act2010
{
    [Serializable]
    [TaskAttribute("Import Contacts", "Workflow")]
    [HelpLink("act/import-contacts.html")]
    public class ImportContacts : ActBaseImport<Quaberia.Act.Objects.Contact, global::Act.Framework.Contacts.Contact, ContactList>
    {
        public ImportContacts() : base("Contacts")
        {
        }

        protected override Quaberia.Act.Act2010.QuaberiaApi.QuaberiaActApiExportableBase<Quaberia.Act.Objects.Contact, global::Act.Framework.Contacts.Contact,
            ContactList> InstantiateApi()
        {
            // All eight arguments are null because this task has no settings or custom fields to
            // supply.
            return this._quaberiaActApiManager.GetQuaberiaActContactApi(null, null, null, null, null, null, null, null);
        }
    }
}
