/*
 * Exports sales invoices through SageOneBaseFilterableExport<SalesInvoice> and lets the user
 * narrow them by status. GetParameters starts from the base class's parameter collection and adds
 * a status_id entry only when a specific status is chosen.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using WeltaFen.SageOne.Api.Objects.Invoice.Sales;
using WeltaFen.SageOne.Objects;

namespace WeltaFen.SageOne.Tasks
{
    [Serializable]
    [Quaberia.Core.Attributes.Task("Export Sales Invoices", "Workflow")]
    [Quaberia.Core.Attributes.HelpLink("sage-business-cloud/export-sales-invoices.html")]
    public class ExportSalesInvoices : SageOneBaseFilterableExport<SalesInvoice>
    {
        [Category("Sage Business Cloud Accounting Settings")]
        [DisplayName("Status")]
        [Description("Optionally filter the export by status, e.g export invoices that are marked as PAID.")]
        public SalesInvoiceStatusEnum StatusID { get; set; }

        public ExportSalesInvoices()
            : base("sales_invoices")
        {
            Name = "Export Sales Invoices";
            // ALL is the default, and it means no status filter is added.
            StatusID = SalesInvoiceStatusEnum.ALL;
        }

        protected override System.Collections.Generic.List<SalesInvoice> GetCollection(Api.Objects.SageOneCompany company)
        {
            return company.sales_invoices;
        }

        protected override NameValueCollection GetParameters()
        {
            // The base collection is extended rather than replaced, so any filters the base builds
            // are still sent.
            var filters = base.GetParameters();

            if (this.StatusID != SalesInvoiceStatusEnum.ALL)
            {
                // The enum member's name becomes the value. For example, a member named PAID adds
                // status_id=PAID next to the base filters.
                filters.Add("status_id", this.StatusID.ToString());
            }

            return filters;
        }

        protected override string GetResource()
        {
            return "sales_invoices";
        }
    }
}
