namespace Quaberia.ERP.Sage50USV2023_0.Tasks
{
	using System;
	using System.Linq;
	using System.Threading.Tasks;
    using Quaberia.Core.Attributes;
    using Quaberia.Core.Objects;
    using Quaberia.Core.Interfaces;

    /// <summary>
    /// Exports data from Sage 50 US:2023.
    /// </summary>
    [Task("Export Sales Orders", "Workflow")]
	[HelpLink("sage-50-us/export-sales-orders.html")]
	public class ExportSalesOrders : BaseExportSalesDocument
	{
		/// <summary />
		public ExportSalesOrders()
		{
			// Display name shown for this task; the output file below is only a default that the
			// user may override.
			this.Name = "Export Sales Orders";
			this.OutputFile.Value = @"sage_50_us_export_sales_orders.xml";
		}

		/// <summary>
		/// Performs the task action.
		/// </summary>
		/// <param name="progress">Used for progress updates and cancellation.</param>
		/// <param name="log">Used for logging.</param>
		/// <param name="input">The input provided to the runtime instance.</param>
		/// <returns>The output of the task operations.</returns>
		protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
		{
			// Create the runtime to execute each request.	
			var rt = new ExportSalesOrdersRuntime()
			{
				OutputFile = this.OutputFile,
				ExportType = this.ExportType,
				Filters = this.Filters,
				DateTimeModified = this.DateTimeModified
			};

			// Run the request with the runtime and return the result.
			return rt.Run<ExportSalesOrders>(this, progress, log, input);
		}
	}
}
