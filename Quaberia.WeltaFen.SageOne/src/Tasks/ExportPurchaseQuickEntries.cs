/*
 * Exports purchase quick entries through SageOneBaseFilterableExport; the class only names the
 * purchase_quick_entries resource and hands the company's matching list to the base.
 */
using System;
using WeltaFen.SageOne.Api.Objects.Invoice.Purchase;

namespace WeltaFen.SageOne.Tasks
{
    [Serializable]
    [Quaberia.Core.Attributes.Task("Export Purchase Quick Entries", "Workflow")]
    [Quaberia.Core.Attributes.HelpLink("sage-business-cloud/export-purchase-quick-entries.html")]
    public class ExportPurchaseQuickEntries : SageOneBaseFilterableExport<PurchaseQuickEntry>
    {
        public ExportPurchaseQuickEntries()
            : base("purchase_quick_entries")
        {
            // Sets the task's Name to the same text used in the Task attribute above.
            Name = "Export Purchase Quick Entries";
        }

        protected override System.Collections.Generic.List<PurchaseQuickEntry> GetCollection(Api.Objects.SageOneCompany company)
        {
            // Returns the company's purchase quick entry list for the base export.
            return company.purchase_quick_entries;
        }

        /// <summary>
        /// Repeats the resource name given to the base constructor, so the two change together.
        /// </summary>
        protected override string GetResource()
        {
            return "purchase_quick_entries";
        }
    }
}
