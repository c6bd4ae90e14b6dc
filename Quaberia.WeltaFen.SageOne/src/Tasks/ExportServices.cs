/*
 * Exports the company's services as a workflow task; SageOneBaseFilterableExport handles the
 * export and this class provides the services resource name and list.
 */
using System;
using WeltaFen.SageOne.Api.Objects.Product;

namespace WeltaFen.SageOne.Tasks
{
    [Serializable]
    [Quaberia.Core.Attributes.Task("Export Services", "Workflow")]
    [Quaberia.Core.Attributes.HelpLink("sage-business-cloud/export-services.html")]
    public class ExportServices : SageOneBaseFilterableExport<Service>
    {
        public ExportServices()
            : base("services")
        {
            Name = "Export Services";
        }

        protected override System.Collections.Generic.List<Service> GetCollection(Api.Objects.SageOneCompany company)
        {
            // Returns the company's services list for the base export.
            return company.services;
        }

        /// <summary>
        /// Returns the string also passed to the base constructor.
        /// </summary>
        protected override string GetResource()
        {
            return "services";
        }
    }
}
