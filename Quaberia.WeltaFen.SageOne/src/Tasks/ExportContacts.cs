/*
 * Export task that passes "contacts" to the base class and returns the company's whole contacts
 * collection; it does not override GetContactType.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using WeltaFen.SageOne.Api.Objects;
using WeltaFen.SageOne.Api.Objects.Contact;
using WeltaFen.SageOne.Objects;
using Quaberia.Core.Attributes;

namespace WeltaFen.SageOne.Tasks
{
    [Serializable]
    [Task("Export Contacts")]
    [HelpLink("sage-business-cloud/export-contacts.html")]
    public class ExportContacts : SageOneBaseContactExport
    {
        public ExportContacts() : base("contacts")
		{
            this.Name = "Export Contacts";
		}

        protected override List<Contact> GetCollection(SageOneCompany company)
        {
            return company.contacts;
        }
    }
}
