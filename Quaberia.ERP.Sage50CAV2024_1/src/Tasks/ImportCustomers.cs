/*
 * Imports customers into Sage 50 CA. The ImportCustomers task copies its file, alert, reprocessing
 * and MatchFields settings into an ImportCustomersRuntime and runs it. For each record,
 * PreValidateRecord resolves the internal ID, fills a missing name from the match fields and
 * rejects records without a usable name. ProcessRecord then loads the customer ledger entry by
 * that name, or starts a new one, and hands it to TraderHelper to populate and save.
 */
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.ERP.Sage50CAV2024_1.Helpers;
using Quaberia.ERP.Sage50CAV2024_1.Model;
using Quaberia.ERP.Sage50CAV2024_1.Objects;
using SimplySDK;
using System.ComponentModel;
using Quaberia.Core.TypeConverters;
using System.Collections.Generic;

namespace Quaberia.ERP.Sage50CAV2024_1.Tasks
{
	using System;

	[Task("Import Customers", "Workflow")]
    [HelpLink("sage-50-caimport-customers.html")]
	public class ImportCustomers : BaseImportTask
	{
        [CategoryAttribute("Import Settings")]
        [DisplayNameAttribute("Match Fields")]
        [Description("Select the fields to use to identify matching customers/vendors in Sage. This will only take effect when a name is not provided.")]
        [TypeConverter(typeof(ListConverter<TraderMatchFieldEnum>))]
        public List<TraderMatchFieldEnum> MatchFields { get; set; }

		public ImportCustomers()
			: base("customers")
		{
			Name = "Import Customers";
            // With an empty list, PreValidateRecord does no name lookup, because the lookup needs
            // at least one field.
            MatchFields = new List<TraderMatchFieldEnum>();
            PreventReprocessing = false;
		}

		protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
		{
			return new ImportCustomersRuntime {
				InputFile = InputFile,
				SuccessFile = SuccessFile,
				FailFile = FailFile,
				AlertManagementRules = AlertManagementRules,
				PreventReprocessing = PreventReprocessing,
				MatchFields = this.MatchFields
			}.Run<ImportCustomers>(this, progress, log, input);
		}
	}

	public class ImportCustomersRuntime : BaseImportTaskRuntime<Customer>
	{
		public List<TraderMatchFieldEnum> MatchFields { get; set; }

		protected override bool PreValidateRecord(Customer record)
		{
			var isValid = true;

			if (!string.IsNullOrEmpty(record.ExternalId) && string.IsNullOrEmpty(record.InternalId))
			{
				// An existing InternalId is kept. The lookup runs only when a record has an
				// ExternalId but no InternalId.
				record.InternalId = Truth.GetInternalId(record, record.ExternalId, this.Parent.Id);
			}

			// Infer name from match fields if required
			if (string.IsNullOrEmpty(record.Name) && MatchFields.Count > 0)
			{
				record.Name = TraderHelper.LookupCustomerName(record, MatchFields, this.Parent.Log);
			}

			if (string.IsNullOrEmpty(record.Name))
			{
				LogError(record, "Name is a required field for customers, and it couldn't be determined based on ExternalId or the Match Fields task setting.", "Pre-validation");
				isValid = false;
			}
            else if (record.Name == "<One-time customer>")
			{
				// The one-time customer's name is refused even though present, so ProcessRecord
				// never loads and overwrites that ledger entry.
				LogError(record, $"'{record.Name}' is not a valid value for Name. You can't create or update the one-time customer.", "Pre-validation");
				isValid = false;
			}

			return isValid;
		}

		protected override bool ProcessRecord(Customer record)
		{
			var customerLedger = SDKInstanceManager.Instance.OpenCustomerLedger();

			try
			{
				// Matching is by name only. A found name updates that customer; otherwise
				// InitializeNew starts a new one.
				if (!customerLedger.LoadByName(record.Name))
				{
					customerLedger.InitializeNew();
				}

                return TraderHelper.PopulateAndSaveCustomer(record, customerLedger);
			}
			finally
			{
				// Closing in finally releases the ledger even when populating or saving throws.
				SDKInstanceManager.Instance.CloseCustomerLedger();
			}
		}
	}
}
