namespace Quaberia.ERP.Sage50USV2023_0.Tasks
{
	using System;
	using System.Threading.Tasks;
    using Quaberia.Core.Attributes;
    using Quaberia.Core.Objects;
    using Quaberia.Core.Interfaces;

    /// <summary>
    /// Imports data into Sage 50 US:2023.
    /// </summary>
    [Task("Import Customer Credit Memos", "Workflow")]
	[HelpLink("sage-50-us/import-customer-credit-memos.html")]
	public class ImportCustomerCreditMemos : BaseImportDocument
	{
		/// <summary />
		public ImportCustomerCreditMemos()
		{
			// Display name shown for this task; the success and fail files below are default
			// output paths that can be overridden.
			this.Name = "Import Customer Credit Memos";
            this.SuccessFile.Value = @"sage_50_us_import_customer_credit_memos_success.xml";
            this.FailFile.Value = @"sage_50_us_import_customer_credit_memos_fail.xml";
        }

		/// <summary>
		/// Performs the task action.
		/// </summary>
		/// <param name="progress">Used for progress updates and cancellation.</param>
		/// <param name="log">Used for logging.</param>
		/// <param name="input">The input provided to the runtime instance.</param>
		/// <returns>The output of the task operations.</returns>
		protected override QuaberiaObject RunInternal(
			IProgress progress,
			ILog log,
			QuaberiaObject input
		)
		{
			// Create the runtime to execute each request.
			var rt = new ImportCustomerCreditMemosRuntime()
			{
                InputFile = this.InputFile,
                SuccessFile = this.SuccessFile,
                FailFile = this.FailFile,
                PreventDuplicates = this.PreventDuplicates
            };

			// Run the request with the runtime and return the result.
			return rt.Run<ImportCustomerCreditMemos>(this, progress, log, input);
		}
	}
}
