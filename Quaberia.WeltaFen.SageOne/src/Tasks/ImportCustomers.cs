/*
 * Imports customers through SageOneBaseContactImport. GetCollection returns the company's
 * customers list, and GetContactType returns CUSTOMER as a plain, non-nullable value; the
 * constructor names the "customers" resource.
 */
using System;
using System.Collections.Generic;
using WeltaFen.SageOne.Api.Objects.Contact;
using WeltaFen.SageOne.Objects;

namespace WeltaFen.SageOne.Tasks
{
    [Serializable]
    [Quaberia.Core.Attributes.Task("Import Customers", "Workflow")]
    [Quaberia.Core.Attributes.HelpLink("sage-business-cloud/import-customers.html")]
    public class ImportCustomers : SageOneBaseContactImport
    {
        public ImportCustomers()
            : base("customers")
        {
            Name = "Import Customers";
        }

        protected override List<Contact> GetCollection(Api.Objects.SageOneCompany company)
        {
            return company.customers;
        }

        protected override ContactTypeIdEnum GetContactType()
        {
            return ContactTypeIdEnum.CUSTOMER;
        }
    }
}
