/*
 * Defines the customer credit memo import task. It sets the name and default success and fail file
 * names, and each run copies the input file, both output files and PreventDuplicates into a new
 * ImportCustomerCreditMemosRuntime and returns that runtime's result.
 */
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace Quaberia.ERP.Sage50US.Tasks
{
	[TaskAttribute("Import Customer Credit Memos", "Workflow")]
	[HelpLinkAttribute("sage-50-us/import-customer-credit-memos.html")]
	public class ImportCustomerCreditMemos : BaseImportDocument
	{
		public ImportCustomerCreditMemos() : base()
		{
			Name = "Import Customer Credit Memos";
			SuccessFile.Value = "sage_50_us_import_customer_credit_memos_success.xml";
			FailFile.Value = "sage_50_us_import_customer_credit_memos_fail.xml";
		}

		protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
		{
			var runtime = new ImportCustomerCreditMemosRuntime()
			{
				InputFile = this.InputFile,
				SuccessFile = this.SuccessFile,
				FailFile = this.FailFile,
				PreventDuplicates = this.PreventDuplicates
			};

			return runtime.Run(this, progress, log, input);
		}
	}
}
