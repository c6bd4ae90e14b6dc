/*
 * Export task that passes "customers" to the base class, reads the company's customers collection,
 * and reports CUSTOMER as its contact type through the nullable GetContactType override.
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
    [Task("Export Customers")]
    [HelpLink("sage-business-cloud/export-customers.html")]
    public class ExportCustomers : SageOneBaseContactExport
    {
        public ExportCustomers() : base("customers")
		{
            this.Name = "Export Customers";
		}

        protected override List<Contact> GetCollection(SageOneCompany company)
        {
            return company.customers;
        }

        protected override ContactTypeIdEnum? GetContactType()
        {
            return ContactTypeIdEnum.CUSTOMER;
        }
    }
}
