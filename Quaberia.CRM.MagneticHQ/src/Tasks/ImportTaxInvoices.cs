/*
 * A task that imports tax invoices. It reads from the shared MagneticHQData.TaxInvoices list and
 * supplies the singular resource name and the "TaxInvoice" type name. Results replace the
 * successful or failed list.
 */
#region using

using System.Collections.Generic;

using Quaberia.CRM.MagneticHQ.Objects;

#endregion

namespace Quaberia.CRM.MagneticHQ.Tasks {

    [Quaberia.Core.Attributes.Task("Import Tax Invoices", "Workflow"), Quaberia.Core.Attributes.HelpLink("magnetichq/import-tax-invoices.html"), System.Serializable]
    public class ImportTaxInvoices : MagneticHQBaseImportAccounts {

        #region Constructor

        public ImportTaxInvoices()
            : base("tax_invoices") {
            this.Name = "Import Tax Invoices";
        }

        #endregion

        #region Overridden Methods

        protected override void AssignData(List<Order> records, bool success) {
            // Assignment means only the last batch passed with each flag is kept. The purchase
            // order import appends instead.
            if (success)
                this.Successful.TaxInvoices = records;
            else
                this.Failed.TaxInvoices = records;
        }

        protected override List<Order> GetRecords() {
            // These are the invoices appended by the tax invoice export.
            return MagneticHQData.TaxInvoices;
        }

        protected override string Resource() {
            // Singular, unlike the export's "taxInvoices".
            return "taxInvoice";
        }

        protected override string TruthType() {
            return "TaxInvoice";
        }

        #endregion
    }

}
