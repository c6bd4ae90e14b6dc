/*
 * Defines a workflow task that imports companies. It declares no settings of its own, and
 * InstantiateApi fetches the company API from the inherited _quaberiaActApiManager.
 */
using System;
using Act.Framework.Companies;
using Quaberia.Act.Act2010.QuaberiaApi;
using Quaberia.Act.Objects;
using Quaberia.Core.Attributes;

namespace Quaberia.Act.Act2010
{
    [Serializable]
    [TaskAttribute("Import Companies", "Workflow")]
    [HelpLink("act/import-companies.html")]
    public class ImportCompanies : ActBaseImport<Quaberia.Act.Objects.Company, global::Act.Framework.Companies.Company, CompanyList>
    {
        public ImportCompanies() : base("Companies")
        {
        }

        protected override Quaberia.Act.Act2010.QuaberiaApi.QuaberiaActApiExportableBase<Quaberia.Act.Objects.Company, global::Act.Framework.Companies.Company,
            CompanyList> InstantiateApi()
        {
            // This task has no export settings or custom-field lists to supply, so each of the
            // manager's nine arguments gets null.
            return this._quaberiaActApiManager.GetQuaberiaActCompanyApi(null, null, null, null, null, null, null, null, null);
        }
    }
}
