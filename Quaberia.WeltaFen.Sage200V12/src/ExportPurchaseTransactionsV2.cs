/*
 * Registers the Sage 200 purchase transactions export as a serializable workflow task with a help
 * link. It passes "purchase_transactions" to the base class, and RunInternal hands itself,
 * progress, log and input to a new ExportPurchaseTransactionsV2Runtime and returns that result.
 */
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Core;

namespace WeltaFen.Sage200V12
{
	[System.Serializable]
	[Task("Export Purchase Transactions", "Workflow")]
	[HelpLink("sage-200/export-purchase-transactions.html")]
	public class ExportPurchaseTransactionsV2 : BaseSdkExportTask
	{
		public ExportPurchaseTransactionsV2() : base("purchase_transactions")
		{
			this.Name = "Export Purchase Transactions";
		}

		protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
		{
			return new ExportPurchaseTransactionsV2Runtime().Run<ExportPurchaseTransactionsV2>(this, progress, log, input);
		}
	}
}
