/*
 * Defines the "Import Customers" workflow task, whose settings choose the fields that match
 * customers and contacts and whether several contacts per customer are imported. Each run copies
 * these settings, with the input, success and fail files and the account ID settings, into a new
 * ImportCustomersRuntime that does the work.
 */
using System;
using System.Collections.Generic;

using System.ComponentModel;

using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

using Quaberia.ERP.Sage50USV2023_0.Objects;
using Quaberia.ERP.Sage50USV2023_0.Lookups;

namespace Quaberia.ERP.Sage50USV2023_0.Tasks
{
	[Task("Import Customers", "Workflow"), HelpLink("sage-50-us/import-customers.html")]
	public class ImportCustomers : BaseImportCompany
	{
		/// <summary>
		/// The type converter controls how the chosen match fields are shown and edited as a list
		/// in the settings.
		/// </summary>
		[Category("Import Settings")]
		[DisplayName("Match Customers On"), Description("Match your customers on the field(s) selected.")]
		[TypeConverter(typeof(MatchCustomersOnListTypeConverter))]
		public List<MatchCustomersEnum> MatchCustomersOn { get; set; }

		[Category("Import Settings")]
		[DisplayName("Import Multiple Contacts"), Description("Optionally import multiple contacts to your customers.")]
		public bool ImportMultipleContacts { get; set; }

		[Category("Import Settings")]
		[DisplayName("Match Contacts On"), Description("Match your contacts on the field(s) selected.")]
		[TypeConverter(typeof(MatchContactsOnListTypeConverter))]
		public List<MatchContactsEnum> MatchContactsOn { get; set; }

		/// <summary>
		/// By default contacts are not imported, both match lists are empty and the success and
		/// fail files get fixed names.
		/// </summary>
		public ImportCustomers()
		{
			ImportMultipleContacts = false;
			MatchContactsOn = new List<MatchContactsEnum>();
			MatchCustomersOn = new List<MatchCustomersEnum>();

			Name = "Import Customers";

			SuccessFile.Value = "sage_50_us_import_customers_success.xml";
			FailFile.Value = "sage_50_us_import_customers_fail.xml";
		}

		/// <summary>
		/// A new runtime is built for every run, so setting changes apply from the next run on; the
		/// lists are handed over as the same objects, not copies.
		/// </summary>
		protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
		{
			return new ImportCustomersRuntime()
			{
				InputFile = InputFile,
				SuccessFile = SuccessFile,
				FailFile = FailFile,
				MatchContactsOn = MatchContactsOn,
				MatchCustomersOn = MatchCustomersOn,
				ImportMultipleContacts = ImportMultipleContacts,
				AutoGenerateAccountIdSettings = AutoGenerateAccountIdSettings,
			}.Run(this, progress, log, input);
		}
	}
}
