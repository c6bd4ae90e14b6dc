/*
 * A task titled "Import Suppliers" that imports suppliers. It reads companies from
 * MagneticHQData.Suppliers and passes "suppliers" and the "Supplier" type name to
 * MagneticHQBaseImportClients. Outcomes are stored on Successful or Failed.
 */
#region using

using System.Collections.Generic;

using Quaberia.CRM.MagneticHQ.Objects;
using Quaberia.Core.Attributes;

#endregion

namespace Quaberia.CRM.MagneticHQ.Tasks {

    [Task("Import Suppliers", "Workflow"), HelpLink("magnetichq/import-suppliers.html"), System.Serializable]
    public class UpdateSuppliers : MagneticHQBaseImportClients {

        #region Constructor

        public UpdateSuppliers()
            : base("suppliers") {
            this.Name = "Import Suppliers";
        }

        #endregion

        #region Overridden Methods

        protected override void AssignData(List<ContactCompany> records, bool success) {
            // Each call replaces the supplier list for its outcome, so earlier batches with the
            // same flag are lost.
            if (success)
                this.Successful.Suppliers = records;
            else
                this.Failed.Suppliers = records;
        }

        protected override List<ContactCompany> GetRecords() {
            // This is the list ExportSuppliers appends to.
            return MagneticHQData.Suppliers;
        }

        protected override string TruthType() {
            // This type name goes to the base import class.
            return "Supplier";
        }

        #endregion

    }

}
