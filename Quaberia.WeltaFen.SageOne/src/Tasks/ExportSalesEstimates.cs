/*
 * Exports a company's sales estimates, supplying SageOneBaseFilterableExport with the
 * sales_estimates resource name and the company's estimate list.
 */
using System;
using WeltaFen.SageOne.Api.Objects.Invoice.Sales;

namespace WeltaFen.SageOne.Tasks
{
    /// <summary>
    /// Registered as a Workflow task named Export Sales Estimates, with a relative help page path.
    /// </summary>
    [Serializable]
    [Quaberia.Core.Attributes.Task("Export Sales Estimates", "Workflow")]
    [Quaberia.Core.Attributes.HelpLink("sage-business-cloud/export-sales-estimates.html")]
    public class ExportSalesEstimates : SageOneBaseFilterableExport<SalesEstimate>
    {
        public ExportSalesEstimates()
            : base("sales_estimates")
        {
            Name = "Export Sales Estimates";
        }

        protected override System.Collections.Generic.List<SalesEstimate> GetCollection(Api.Objects.SageOneCompany company)
        {
            // Supplies the company's sales estimate list to the base export.
            return company.sales_estimates;
        }

        /// <summary>
        /// Same value as the base constructor argument.
        /// </summary>
        protected override string GetResource()
        {
            return "sales_estimates";
        }
    }
}
