/*
 * Imports inventory items. The ImportItems task passes its file and reprocessing settings to an
 * ImportItemsRuntime. The runtime checks that each record has a part number, then loads or creates
 * the inventory ledger entry for it before InventoryHelper fills and saves it.
 */
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.ERP.Sage50CAV2024_1.Helpers;
using Quaberia.ERP.Sage50CAV2024_1.Model;
using System;
using System.Threading.Tasks;

namespace Quaberia.ERP.Sage50CAV2024_1.Tasks
{
	[Task("Import Items", "Workflow")]
    [HelpLink("sage-50-caimport-items.html")]
	public class ImportItems : BaseImportTask
	{
		public ImportItems()
			: base("items")
		{
			Name = "Import Items";
            PreventReprocessing = false;
		}

		protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
		{
			return new ImportItemsRuntime {
				InputFile = InputFile,
				SuccessFile = SuccessFile,
				FailFile = FailFile,
				AlertManagementRules = AlertManagementRules,
				PreventReprocessing = PreventReprocessing
			}.Run<ImportItems>(this, progress, log, input);
		}
	}

	public class ImportItemsRuntime : BaseImportTaskRuntime<Item>
	{
		protected override bool PreValidateRecord(Item record)
		{
			var isValid = true;

			if (!string.IsNullOrEmpty(record.ExternalId) && string.IsNullOrEmpty(record.InternalId))
			{
				record.InternalId = Truth.GetInternalId(record, record.ExternalId, Parent.Id);
			}

			// Number is the part code that ProcessRecord uses to find the item, so a record
			// without one is rejected before processing.
			if (string.IsNullOrEmpty(record.Number))
			{
				LogError(record, "Number is a required field for items, and it couldn't be determined based on ExternalId.", "Pre-validation");
				isValid = false;
			}

			return isValid;
		}

		protected override bool ProcessRecord(Item record)
		{
			var itemLedger = SimplySDK.SDKInstanceManager.Instance.OpenInventoryLedger();

			try
			{
                bool isNewRecord = false;

				if (!itemLedger.LoadByPartCode(record.Number))
                {
                    // A failed InitializeNew throws, so the record fails rather than being saved
                    // into an uninitialised ledger.
                    if (!itemLedger.InitializeNew())
                    {
                        throw new Exception("Failed to initialise a new item");
                    }
                    // Tells InventoryHelper whether it is filling a new item or updating one found
                    // by part code.
                    isNewRecord = true;
                }

				return InventoryHelper.PopulateAndSaveItem(record, itemLedger, isNewRecord);
			}
			finally
			{
				SimplySDK.SDKInstanceManager.Instance.CloseInventoryLedger();
			}
		}
	}
}
