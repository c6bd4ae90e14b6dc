/*
 * Runs the filterable export base for purchase corrective invoices, supplying only a display name,
 * the resource and the company list. Unlike the other export tasks here, it has no Task or
 * HelpLink attribute.
 */
using System;
using System.Collections.Generic;
using WeltaFen.SageOne.Api.Objects;
using WeltaFen.SageOne.Api.Objects.Invoice.Purchase;
using WeltaFen.SageOne.Objects;
using Quaberia.Core.Attributes;

namespace WeltaFen.SageOne.Tasks
{
    /// <summary>
    /// Exports purchase corrective invoices. The same resource name goes to the base constructor
    /// and to GetResource.
    /// </summary>
    [Serializable]
    public class ExportPurchaseCorrectiveInvoices : SageOneBaseFilterableExport<PurchaseCorrectiveInvoice>
    {
        public ExportPurchaseCorrectiveInvoices()
            : base("purchase_corrective_invoices")
        {
            this.Name = "Export Purchase Corrective Invoices";
        }

        /// <summary>
        /// Gives the base the company's purchase corrective invoice list.
        /// </summary>
        protected override List<PurchaseCorrectiveInvoice> GetCollection(SageOneCompany company)
        {
            return company.purchase_corrective_invoices;
        }

        protected override string GetResource()
        {
            return "purchase_corrective_invoices";
        }
    }
}
