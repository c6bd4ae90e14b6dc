/*
 * A task that exports customers. It passes "customers" to MagneticHQBaseExportClients, names the
 * approval flag field used to select records, and appends the fetched companies to the shared
 * MagneticHQData.Customers list.
 */
#region using

using System.Collections.Generic;

using Quaberia.CRM.MagneticHQ.Objects;
using Quaberia.Core.Attributes;

#endregion

namespace Quaberia.CRM.MagneticHQ.Tasks {

    [Task("Export Customers", "Workflow"), HelpLink("magnetichq/export-customers.html"), System.Serializable]
    public class ExportCustomers : MagneticHQBaseExportClients {

        #region Constructor

        public ExportCustomers()
            : base("customers") {
            this.Name = "Export Customers";
        }

        #endregion

        #region Overridden Methods

        protected override void AssignData(List<ContactCompany> records) {
            // Appends rather than replaces, so repeated calls accumulate. Total then counts every
            // customer gathered so far.
            MagneticHQData.Customers.AddRange(records);
            MagneticHQData.Total = MagneticHQData.Customers.Count;
        }

        protected override string StatusField() {
            // This flag name is returned to the base class and matches the JSON form of
            // ContactCompany.ApprovedAccountsCustomer.
            return "approvedAccountsCustomer";
        }

        #endregion

    }

}
