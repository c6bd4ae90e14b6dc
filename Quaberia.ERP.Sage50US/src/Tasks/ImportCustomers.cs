/*
 * Defines the "Import Customers" workflow task. Its settings choose the fields used to match
 * customers and contacts, and whether several contacts per customer are imported. On each run,
 * RunInternal copies these settings and the file settings into a new ImportCustomersRuntime and
 * runs that, so each run gets its own runtime object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.ERP.Sage50US.Objects;
using Quaberia.ERP.Sage50US.Tasks;

namespace Quaberia.ERP.Sage50US.Tasks
{
    [Task("Import Customers", "Workflow"), HelpLink("sage-50-us/import-customers.html")]
    public  class ImportCustomers : BaseImportCompany
    {
        [Category("Import Settings"), DisplayName("Match Customers On"), Description("Match your customers on the field(s) selected."), TypeConverter(typeof(MatchCustomersOnListTypeConverter))]
        public List<MatchCustomersEnum> MatchCustomersOn { get; set; }

        [Category("Import Settings"), DisplayName("Import Multiple Contacts"), Description("Optionally import multiple contacts to your customers.")]
        public Boolean ImportMultipleContacts { get; set; }

        [Category("Import Settings"), DisplayName("Match Contacts On"), Description("Match your contacts on the field(s) selected."), TypeConverter(typeof(MatchContactsOnListTypeConverter))]
        public List<MatchContactsEnum> MatchContactsOn { get; set; }

       
        /// <summary>
        /// By default both match lists are empty, multiple contacts are off, and the success and
        /// fail output files have fixed names.
        /// </summary>
        public ImportCustomers()
            : base()
        {
            this.ImportMultipleContacts = false;
            this.MatchContactsOn = new List<MatchContactsEnum>();
            this.MatchCustomersOn = new List<MatchCustomersEnum>();
            this.Name = "Import Customers";
            this.SuccessFile.Value = "sage_50_us_import_customers_success.xml";
            this.FailFile.Value = "sage_50_us_import_customers_fail.xml";
        }

        protected override Quaberia.Core.Objects.QuaberiaObject RunInternal(Quaberia.Core.Interfaces.IProgress progress, Quaberia.Core.Interfaces.ILog log, Quaberia.Core.Objects.QuaberiaObject input)
        {
            // The settings are read when the run starts, so a change made after that does not
            // affect a run in progress.
            return new ImportCustomersRuntime()
            {
                InputFile = InputFile,
                SuccessFile = SuccessFile,
                FailFile = FailFile,
                MatchContactsOn = MatchContactsOn,
                MatchCustomersOn = MatchCustomersOn,
                ImportMultipleContacts = ImportMultipleContacts,
                AutoGenerateAccountIdSettings = AutoGenerateAccountIdSettings
            }.Run<ImportCustomers>(this, progress, log, input);
        }
    }
}
