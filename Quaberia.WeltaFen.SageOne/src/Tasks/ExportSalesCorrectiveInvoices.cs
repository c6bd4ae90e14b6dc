/*
 * Exports sales corrective invoices through SageOneBaseFilterableExport<SalesCorrectiveInvoice>.
 * It reads them from the company's sales_corrective_invoices list and returns
 * "sales_corrective_invoices" as the API resource from GetResource.
 */
using System;
using WeltaFen.SageOne.Api.Objects.Invoice.Sales;

namespace WeltaFen.SageOne.Tasks
{
    [Serializable]
    public class ExportSalesCorrectiveInvoices : SageOneBaseFilterableExport<SalesCorrectiveInvoice>
    {
        public ExportSalesCorrectiveInvoices()
            : base("Export Sales Corrective Invoices")
        {
            Name = "Export Sales Corrective Invoices";
        }

        protected override System.Collections.Generic.List<SalesCorrectiveInvoice> GetCollection(Api.Objects.SageOneCompany company)
        {
            return company.sales_corrective_invoices;
        }

        protected override string GetResource()
        {
            return "sales_corrective_invoices";
        }
    }
}
