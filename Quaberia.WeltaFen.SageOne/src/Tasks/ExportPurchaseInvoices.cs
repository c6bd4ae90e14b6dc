/*
 * Exports purchase invoices through SageOneBaseFilterableExport<PurchaseInvoice>. The constructor
 * and GetResource both name the "purchase_invoices" resource, and GetCollection returns the
 * company's purchase_invoices list.
 */
using System;
using WeltaFen.SageOne.Api.Objects.Invoice.Purchase;

namespace WeltaFen.SageOne.Tasks
{
    [Serializable]
    [Quaberia.Core.Attributes.Task("Export Purchase Invoices", "Workflow")]
    [Quaberia.Core.Attributes.HelpLink("sage-business-cloud/export-purchase-invoices.html")]
    public class ExportPurchaseInvoices : SageOneBaseFilterableExport<PurchaseInvoice>
    {
        public ExportPurchaseInvoices()
            : base("purchase_invoices")
        {
            Name = "Export Purchase Invoices";
        }

        /// <summary>
        /// Returns the list already held on the company object as it stands.
        /// </summary>
        protected override System.Collections.Generic.List<PurchaseInvoice> GetCollection(Api.Objects.SageOneCompany company)
        {
            return company.purchase_invoices;
        }

        protected override string GetResource()
        {
            return "purchase_invoices";
        }
    }
}
