/*
 * Exports sales quotes through SageOneBaseFilterableExport<SalesQuote>. The constructor and
 * GetResource both name the "sales_quotes" resource, and GetCollection returns the company's
 * sales_quotes list.
 */
using System;
using WeltaFen.SageOne.Api.Objects.Invoice.Sales;

namespace WeltaFen.SageOne.Tasks
{
    [Serializable]
    [Quaberia.Core.Attributes.Task("Export Sales Quotes", "Workflow")]
    [Quaberia.Core.Attributes.HelpLink("sage-business-cloud/export-sales-quotes.html")]
    public class ExportSalesQuotes : SageOneBaseFilterableExport<SalesQuote>
    {
        public ExportSalesQuotes()
            : base("sales_quotes")
        {
            Name = "Export Sales Quotes";
        }

        protected override System.Collections.Generic.List<SalesQuote> GetCollection(Api.Objects.SageOneCompany company)
        {
            return company.sales_quotes;
        }

        protected override string GetResource()
        {
            return "sales_quotes";
        }
    }
}
