/*
 * Sets up the inventory export task and hands each run to a new ExportInventoryRuntime. It passes
 * the output file, export type, filters and a creation date, where the other export tasks here
 * pass a modified date.
 */
using System;

using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace Quaberia.ERP.Sage50US.Tasks
{
	public class ExportInventory : BaseSdkExport
	{
		[System.ComponentModel.CategoryAttribute("Export Settings")]
		[System.ComponentModel.DisplayNameAttribute("Date Created")]
		[System.ComponentModel.DescriptionAttribute("Used when exporting new records.")]
		public DateTime DateTimeCreated { get; set; }

		public ExportInventory() : base()
		{
			Name = "Export Inventory";
			OutputFile.Value = "sage_50_us_export_inventory.xml";
			// Starts at LastRan; RunInternal copies the current value into the runtime, so a later
			// edit to the property still takes effect.
			DateTimeCreated = LastRan;
		}

		protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
		{
			var runtime = new ExportInventoryRuntime()
			{
				OutputFile = this.OutputFile,
				ExportType = this.ExportType,
				Filters = this.Filters,
				DateTimeCreated = this.DateTimeCreated
			};

			return runtime.Run(this, progress, log, input);
		}
	}
}
