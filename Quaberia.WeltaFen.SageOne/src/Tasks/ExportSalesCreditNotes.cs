/*
 * Exports sales credit notes as a workflow task; SageOneBaseFilterableExport does the work, and
 * this subclass only supplies the sales_credit_notes resource and the company's credit note list.
 */
using System;
using WeltaFen.SageOne.Api.Objects.Invoice.Sales;

namespace WeltaFen.SageOne.Tasks
{
    [Serializable]
    [Quaberia.Core.Attributes.Task("Export Sales Credit Notes", "Workflow")]
    [Quaberia.Core.Attributes.HelpLink("sage-business-cloud/export-sales-credit-notes.html")]
    public class ExportSalesCreditNotes : SageOneBaseFilterableExport<SalesCreditNote>
    {
        public ExportSalesCreditNotes()
            : base("sales_credit_notes")
        {
            Name = "Export Sales Credit Notes";
        }

        protected override System.Collections.Generic.List<SalesCreditNote> GetCollection(Api.Objects.SageOneCompany company)
        {
            // Returns the company's sales credit note list for the base export.
            return company.sales_credit_notes;
        }

        /// <summary>
        /// Returns the same string passed to the base constructor, so the two should be changed
        /// together.
        /// </summary>
        protected override string GetResource()
        {
            return "sales_credit_notes";
        }
    }
}
