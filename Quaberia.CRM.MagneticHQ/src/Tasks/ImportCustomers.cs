/*
 * A task that imports customers. It reads companies from MagneticHQData.Customers, which the
 * export tasks fill, and MagneticHQBaseImportClients uses the "Customer" type name. The outcome of
 * each batch is reported back through AssignData.
 */
#region using

using System.Collections.Generic;

using Quaberia.CRM.MagneticHQ.Objects;
using Quaberia.Core.Attributes;

#endregion

namespace Quaberia.CRM.MagneticHQ.Tasks {

    [Task("Import Customers", "Workflow"), HelpLink("magnetichq/import-customers.html"), System.Serializable]
    public class ImportCustomers : MagneticHQBaseImportClients {

        #region Constructor

        public ImportCustomers()
            : base("customers") {
            this.Name = "Import Customers";
        }

        #endregion

        #region Overridden Methods

        /// <summary>
        /// Assignment replaces the list, so a second call with the same flag discards the earlier
        /// batch. The purchase order import appends instead.
        /// </summary>
        protected override void AssignData(List<ContactCompany> records, bool success) {
            if (success) 
                this.Successful.Customers = records;
            else
                this.Failed.Customers = records;
        }

        protected override List<ContactCompany> GetRecords() {
            // The records to import are the ones the customer export appended to this shared list.
            return MagneticHQData.Customers;
        }

        protected override string TruthType() {
            // This type name is handed to the base import class.
            return "Customer";
        }

        #endregion

    }

}
