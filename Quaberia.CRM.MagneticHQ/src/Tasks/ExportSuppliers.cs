/*
 * A task that exports suppliers. It passes "suppliers" to MagneticHQBaseExportClients, names the
 * supplier approval flag field, and appends results to the shared MagneticHQData.Suppliers list.
 */
#region using

using System.Collections.Generic;

using Quaberia.CRM.MagneticHQ.Objects;
using Quaberia.Core.Attributes;

#endregion

namespace Quaberia.CRM.MagneticHQ.Tasks {

    [Task("Export Suppliers", "Workflow"), HelpLink("magnetichq/export-suppliers.html"), System.Serializable]
    public class ExportSuppliers : MagneticHQBaseExportClients {

        #region Constructor

        public ExportSuppliers()
            : base("suppliers") {
            this.Name = "Export Suppliers";
        }

        #endregion

        #region Overridden Methods

        protected override void AssignData(List<ContactCompany> records) {
            // Repeated calls accumulate, and Total tracks the whole Suppliers list after each
            // append.
            MagneticHQData.Suppliers.AddRange(records);
            MagneticHQData.Total = MagneticHQData.Suppliers.Count;
        }

        protected override string StatusField() {
            // This flag name corresponds to ContactCompany.ApprovedAccountsSupplier and is handed
            // to the base class.
            return "approvedAccountsSupplier";
        }

        #endregion

    }

}
