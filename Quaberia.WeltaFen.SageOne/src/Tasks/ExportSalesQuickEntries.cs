/*
 * Exports sales quick entries via SageOneBaseFilterableExport, which gets the sales_quick_entries
 * resource from both the constructor and GetResource and reads records from the company list
 * returned below.
 */
using System;
using WeltaFen.SageOne.Api.Objects.Invoice.Sales;

namespace WeltaFen.SageOne.Tasks
{
    [Serializable]
    [Quaberia.Core.Attributes.Task("Export Sales Quick Entries", "Workflow")]
    [Quaberia.Core.Attributes.HelpLink("sage-business-cloud/export-sales-quick-entries.html")]
    public class ExportSalesQuickEntries : SageOneBaseFilterableExport<SalesQuickEntry>
    {
        public ExportSalesQuickEntries()
            : base("sales_quick_entries")
        {
            // The Name set here matches the display text in the Task attribute.
            Name = "Export Sales Quick Entries";
        }

        protected override System.Collections.Generic.List<SalesQuickEntry> GetCollection(Api.Objects.SageOneCompany company)
        {
            // Returns the company's sales quick entry list for the base export.
            return company.sales_quick_entries;
        }

        protected override string GetResource()
        {
            return "sales_quick_entries";
        }
    }
}
