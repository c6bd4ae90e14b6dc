/*
 * A task that exports tax invoices with a chosen status. It passes "tax_invoices" to
 * MagneticHQBaseExportAccounts, supplies the resource name and status text, and appends results to
 * the shared MagneticHQData.TaxInvoices list.
 */
#region using

using System.Collections.Generic;
using System.ComponentModel;

using Quaberia.CRM.MagneticHQ.Enums;
using Quaberia.CRM.MagneticHQ.Objects;
using Quaberia.Core.Attributes;

#endregion

namespace Quaberia.CRM.MagneticHQ.Tasks {

    [Task("Export Tax Invoices", "Workflow"), HelpLink("magnetichq/export-tax-invoices.html"), System.Serializable]
    public class ExportTaxInvoices : MagneticHQBaseExportAccounts {

        #region Public Properties

        [Category("Export Settings"), DisplayName("Status"), Description("Export records of this status")]
        public TaxInvoiceStatusEnum ExportStatus { get; set; }

        #endregion

        #region Constructor

        public ExportTaxInvoices()
            : base("tax_invoices") {
            this.Name = "Export Tax Invoices";
            // The default exports only invoices whose status is PAID.
            this.ExportStatus = TaxInvoiceStatusEnum.PAID;
        }

        #endregion

        #region Overridden Methods

        protected override void AssignData(List<Order> records) {
            MagneticHQData.TaxInvoices.AddRange(records);
            // Appends to the shared list. Total is the count of all tax invoices collected so far.
            MagneticHQData.Total = MagneticHQData.TaxInvoices.Count;
        }

        protected override string Resource() {
            // This plural camel-case name is distinct from the "tax_invoices" key and from the
            // import's "taxInvoice".
            return "taxInvoices";
        }

        protected override string StatusValue() {
            // The enum member name is sent as text, for example "PAID".
            return this.ExportStatus.ToString();
        }

        #endregion

    }

}
