/*
 * Holds the settings for the SDK-based inventory export, including the output file and a Date
 * Created start that defaults to LastRan. Each run copies these settings into a new
 * ExportInventoryRuntime and returns that runtime's result.
 */
using Sage.Peachtree.API.Collections.Generic;
using System;
using System.ComponentModel;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace Quaberia.ERP.Sage50USV2023_0.Tasks
{
    public class ExportInventory : BaseSdkExport
    {
        [Category("Export Settings")]
        [DisplayName("Date Created")]
        [Description("Used when exporting new records.")]
        public DateTime DateTimeCreated { get; set; }

        public ExportInventory()
        {
            Name = "Export Inventory";
            OutputFile.Value = "sage_50_us_export_inventory.xml";
            DateTimeCreated = LastRan;
        }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            // A fresh runtime per run, so per-run state such as its working watermark never
            // carries over.
            return new ExportInventoryRuntime { OutputFile = this.OutputFile, ExportType = this.ExportType, Filters = Filters, DateTimeCreated = DateTimeCreated }.Run(this, progress, log, input);
        }
    }
}
