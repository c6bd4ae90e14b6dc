/*
 * Exports service rate types on SageOneBaseModifiedExport, the same base the ledger account and
 * tax rate exports use, rather than the filterable base of the other export tasks.
 */
using System;
using WeltaFen.SageOne.Api.Objects.Product;

namespace WeltaFen.SageOne.Tasks
{
    [Serializable]
    [Quaberia.Core.Attributes.Task("Export Service Rate Types", "Workflow")]
    [Quaberia.Core.Attributes.HelpLink("sage-business-cloud/export-service-rate-types.html")]
    public class ExportServiceRateTypes : SageOneBaseModifiedExport<ServiceRateType>
    {
        public ExportServiceRateTypes()
            : base("service_rate_types")
        {
            Name = "Export Service Rate Types";
        }

        protected override System.Collections.Generic.List<ServiceRateType> GetCollection(Api.Objects.SageOneCompany company)
        {
            // Supplies the company's service rate type list.
            return company.service_rate_types;
        }

        /// <summary>
        /// Equal to the resource argument passed to the base constructor.
        /// </summary>
        protected override string GetResource()
        {
            return "service_rate_types";
        }
    }
}
