/*
 * Exports tax rates through SageOneBaseModifiedExport, naming the tax_rates resource and returning
 * the company's tax rate list for the base to read.
 */
using System;
using WeltaFen.SageOne.Api.Objects.Tax;

namespace WeltaFen.SageOne.Tasks
{
    [Serializable]
    [Quaberia.Core.Attributes.Task("Export Tax Rates", "Workflow")]
    [Quaberia.Core.Attributes.HelpLink("sage-business-cloud/export-tax-rates.html")]
    public class ExportTaxRates : SageOneBaseModifiedExport<TaxRate>
    {
        public ExportTaxRates()
            : base("tax_rates")
        {
            Name = "Export Tax Rates";
        }

        protected override System.Collections.Generic.List<TaxRate> GetCollection(Api.Objects.SageOneCompany company)
        {
            // Supplies the company's tax rate list.
            return company.tax_rates;
        }

        /// <summary>
        /// Kept identical to the value passed to the base constructor.
        /// </summary>
        protected override string GetResource()
        {
            return "tax_rates";
        }
    }
}
