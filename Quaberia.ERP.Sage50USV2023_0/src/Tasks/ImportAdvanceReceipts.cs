namespace Quaberia.ERP.Sage50USV2023_0.Tasks
{
	using System;
    using Quaberia.Core.Attributes;
    using Quaberia.Core.Objects;
    using Quaberia.Core.Interfaces;

    /// <summary>
    /// Imports data into Sage 50 US:2023.
    /// </summary>
    public class ImportAdvanceReceipts : BaseImportDocument
	{
		/// <summary />
		public ImportAdvanceReceipts()
		{
			// No Task attribute appears on this class, unlike the credit memo import, so it is not
			// registered the same way.
			this.Name = "Import Advance Receipts";
            this.SuccessFile.Value = @"sage_50_us_import_advance_receipts_success.xml";
            this.FailFile.Value = @"sage_50_us_import_advance_receipts_fail.xml";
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
			var rt = new ImportAdvanceReceiptsRuntime()
			{
                InputFile = this.InputFile,
                SuccessFile = this.SuccessFile,
                FailFile = this.FailFile,
                PreventDuplicates = this.PreventDuplicates
            };

			// Run the request with the runtime and return the result.
			return rt.Run<ImportAdvanceReceipts>(this, progress, log, input);
		}
	}
}
