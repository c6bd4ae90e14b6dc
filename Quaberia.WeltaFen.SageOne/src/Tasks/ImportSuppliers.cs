/*
 * Imports suppliers from the company's suppliers collection through the shared contact import,
 * passing the suppliers resource and using the vendor contact type.
 */
using System;
using System.Collections.Generic;
using WeltaFen.SageOne.Api.Objects;
using WeltaFen.SageOne.Api.Objects.Contact;
using WeltaFen.SageOne.Objects;
using Quaberia.Core.Attributes;

namespace WeltaFen.SageOne.Tasks
{
    [Serializable]
    [Task("Import Suppliers", "Workflow")]
    [HelpLink("sage-business-cloud/import-suppliers.html")]
    public class ImportSuppliers : SageOneBaseContactImport
    {
        public ImportSuppliers() : base("suppliers")
        {
            Name = "Import Suppliers";
        }

        protected override List<Contact> GetCollection(SageOneCompany company)
        {
            return company.suppliers;
        }

        protected override ContactTypeIdEnum GetContactType()
        {
            // VENDOR is also the contact type the purchase invoice and purchase credit note tasks
            // use when matching contacts.
            return ContactTypeIdEnum.VENDOR;
        }
    }
}
