/*
 * Exports purchase credit notes as a workflow task built on SageOneBaseFilterableExport, which
 * receives the resource name and reads the company's purchase_credit_notes list through the
 * overrides below.
 */
using System;
using WeltaFen.SageOne.Api.Objects.Invoice.Purchase;

namespace WeltaFen.SageOne.Tasks
{
    /// <summary>
    /// The Task attribute registers the display name under the Workflow category, and HelpLink
    /// points to a relative help page path.
    /// </summary>
    [Serializable]
    [Quaberia.Core.Attributes.Task("Export Purchase Credit Notes", "Workflow")]
    [Quaberia.Core.Attributes.HelpLink("sage-business-cloud/export-purchase-credit-notes.html")]
    public class ExportPurchaseCreditNotes : SageOneBaseFilterableExport<PurchaseCreditNote>
    {
        public ExportPurchaseCreditNotes()
            : base("purchase_credit_notes")
        {
            this.Name = "Export Purchase Credit Notes";
        }

        protected override System.Collections.Generic.List<PurchaseCreditNote> GetCollection(Api.Objects.SageOneCompany company)
        {
            // Returns the company's purchase credit note list for the base export to use.
            return company.purchase_credit_notes;
        }

        protected override string GetResource()
        {
            return "purchase_credit_notes";
        }
    }
}
