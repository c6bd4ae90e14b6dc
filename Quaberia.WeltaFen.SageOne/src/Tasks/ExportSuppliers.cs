/*
 * Exports suppliers through SageOneBaseContactExport. GetCollection returns the company's
 * suppliers list, and GetContactType returns VENDOR, as a nullable value to match the base
 * signature; the constructor names the "suppliers" resource.
 */
using System;
using System.Collections.Generic;
using WeltaFen.SageOne.Api.Objects.Contact;
using WeltaFen.SageOne.Objects;

namespace WeltaFen.SageOne.Tasks
{
    [Serializable]
    [Quaberia.Core.Attributes.Task("Export Suppliers", "Workflow")]
    [Quaberia.Core.Attributes.HelpLink("sage-business-cloud/export-suppliers.html")]
    public class ExportSuppliers : SageOneBaseContactExport
    {
        public ExportSuppliers()
            : base("suppliers")
        {
            Name = "Export Suppliers";
        }

        protected override List<Contact> GetCollection(Api.Objects.SageOneCompany company)
        {
            return company.suppliers;
        }

        protected override ContactTypeIdEnum? GetContactType()
        {
            return ContactTypeIdEnum.VENDOR;
        }
    }
}
